/*
 * Looks up department records in the h_v_xf_Department view and offers a pick list over them.
 * GetInfoByID and GetInfoByNumber each run one HNumber query and pass a non-empty result to
 * GetInfo, which rebuilds omodel from the first row. RefreshView instead shows the rows in a
 * dialog. On confirmation it stores the chosen code and name in the inherited oModel, not in
 * omodel.
 */
using Model;
using Pub_Class;
using SQLHelper;
using System;
using System.Data;
using System.Windows.Forms;

namespace DAL
{

    public class ClsXF_Department_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>Model主要信息
        /// 
        /// </summary>
        public ClsXF_Department_Model omodel = new ClsXF_Department_Model();
        /// <summary>
        /// This connection is used by the two lookup methods; RefreshView creates a separate one
        /// for its query.
        /// </summary>
        private ClsCNK32 oCn = new ClsCNK32();

        public ClsXF_Department_View()
        {
            base.MvarReportTitle = "部门设置";  ///用于参照打印提示信息
            base.MvarItemKey = "h_v_xf_Department";
            // HNumber and HName must stay the first two selected columns, because RefreshView
            // hides column 0 and reads the selection from cells 0 and 1.
            base.SQLName = "Select HNumber 部门代码,HName 部门 from " + base.MvarItemKey + "  Order by HNumber ";
        }

        #region 默认方法
        /// <summary>
        /// Suppresses finalization and releases nothing else.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet dSource = oCn.RunProcReturn("Select * from " + base.MvarItemKey + " Where HNumber='" + sItemID + "'", base.MvarItemKey, ref ClsPub.sExeReturnInfo);
                // When no row matches, the method returns false and leaves omodel as it was.
                if (dSource.Tables[0].Rows.Count == 0) return false;
                return this.GetInfo(dSource);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // A null number is treated as empty, and single quotes are doubled so the value
                // stays inside the quoted literal.
                DataSet dSource = oCn.RunProcReturn("Select * from " + base.MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", base.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (dSource.Tables[0].Rows.Count == 0) return false;
                return this.GetInfo(dSource);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // Creating a new model on each call ensures no field from an earlier department
                // survives. Only Rows[0] is read, and both callers check for at least one row
                // before calling.
                this.omodel = new ClsXF_Department_Model();
                this.omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                this.omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                return true;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        /// <summary>适用于从数据库表查找数据显示
        /// 
        /// </summary>
        public virtual bool RefreshView()
        {
            try
            {
                Pub_Control.frmHlpInfo_View fr = new Pub_Control.frmHlpInfo_View();
                //基类虚方法RefreshView调用子类公有属性来确定显示信息
                string sExe = SQLName + SQLWhere + SQLOrder;
                fr.sTitle = MvarReportTitle;
                fr.sBill = MvarItemKey;
                fr.txtFindInfo.Text = WherePart;

                DataSet DS = new SQLHelper.ClsCNK32().RunProcReturn(sExe, MvarItemKey);
                // With no rows (or a null DataSet), the dialog is never shown and the method
                // returns false.
                if (DS == null || DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                ///小退窗体修改并需要把退回的主键号返回给父窗体
                ///所以此处不能用using判断。
                fr.grdShow.DataSource = DS.Tables[0].DefaultView;
                DS.Dispose();
                DS = null;
                fr.grdShow.SuspendLayout();
                fr.grdShow.Columns[0].Visible = false;
                fr.ShowDialog();
                // Cancelling returns false. On OK, the current row supplies the code from cell 0
                // and the name from cell 1; the hidden column 0 still holds the code.
                if (fr.OKTag == ClsPub.Enum_OKTag.OK)
                {
                    this.oModel = new DBUtility.ClsGy_Base_Model();
                    this.oModel.HNumber = ClsPub.isStrNull(fr.grdShow.Rows[fr.grdShow.CurrentRow.Index].Cells[0].Value);
                    this.oModel.HName = ClsPub.isStrNull(fr.grdShow.Rows[fr.grdShow.CurrentRow.Index].Cells[1].Value);
                }
                else
                {
                    return false;
                }
                fr.Dispose();
                fr = null;
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }
    }

}
