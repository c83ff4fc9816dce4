/*
 * Loads unit-of-measure records from the h_v_K3_Unit view into omodel, found by internal ID or by
 * number, using the same lookup pattern as the other view classes. RefreshView adds a modal picker
 * that lists the units of one unit group. When the user confirms with OK, it stores the chosen
 * row's ID, number and name in oModel, a different member from the omodel that GetInfo fills.
 * RefreshView returns false when the query finds nothing or the dialog is not confirmed.
 */
using System;
using System.Data;
using Model;
using SQLHelper;
using DBUtility;
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
namespace DAL
{
    /// <summary>
    /// common_view 模型。  
    /// </summary>
    public class ClsK3_Unit_View : ClsGy_Base_View
    {
        /// <summary>
        /// Common_model
        /// </summary>
        public ClsK3_Unit_Model omodel = new ClsK3_Unit_Model();

        /// <summary>
        /// Common_view
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Common_view
        /// </summary>        
        public ClsK3_Unit_View()
        {
            MvarReportTitle = "计量单位设置";
            MvarItemKey = "h_v_K3_Unit";
            // Only active units are listed, sorted by number.
            SQLName = "Select HItemID,HNumber 计量单位代码,HName 计量单位 from h_v_K3_Unit where HStopflag=0 Order by HNumber ";
        }
        /// <summary>
        /// Dispose
        /// </summary>        
        public void Dispose() { GC.SuppressFinalize(this); }
        /// <summary>
        /// 获取记录集
        /// </summary>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The ID is a long, so it needs no escaping.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        /// <summary>
        /// 获取记录集
        /// </summary>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // The number is escaped before it is spliced into the query.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlEscape(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        /// <summary>
        /// 给Model赋值
        /// </summary>
        /// <param name="DS">数据集</param>
        public override Boolean GetInfo(DataSet DS)
        {
            try
            {
                // Like the other text fields, HhgNumber and HBarCode read as empty strings when
                // their columns are null. HItemID must not be null.
                omodel = new ClsK3_Unit_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                omodel.HhgNumber = DS.Tables[0].Rows[0]["HhgNumber"].ToString().Trim();
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// 查询项目
        /// </summary>
        public Boolean RefreshView(long HUnitGroupID)
        {
            try
            {
                frmHlpInfo_View frmHlp = new frmHlpInfo_View();
                // The group ID is a long, so plain concatenation is enough. Unlike SQLName, this
                // query has no HStopflag filter, so stopped units in the group appear too.
                string sSQL = "Select HItemID,HNumber 计量单位代码,HName 计量单位 from h_v_K3_Unit  where FUnitGroupID=" + HUnitGroupID.ToString();
                frmHlp.sTitle = MvarReportTitle;
                frmHlp.sBill = MvarItemKey;
                // The find box is seeded with the inherited WherePart text.
                frmHlp.txtFindInfo.Text = this.WherePart;
                DataSet oDs;
                ClsSqlHelper ClsDBHelper = new ClsSqlHelper();
                // This runs through a separate ClsSqlHelper instance, not through oCn.
                oDs = ClsDBHelper.RunProcReturn(sSQL, MvarItemKey);
                // Both a null result and an empty result return false before the dialog is shown.
                if (oDs == null || oDs.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                frmHlp.grdShow.DataSource = oDs.Tables[0].DefaultView;
                // The grid keeps using the table through the bound DataView, so the DataSet
                // reference can be dropped here.
                oDs.Dispose();
                oDs = null;
                frmHlp.grdShow.SuspendLayout();
                // Column 0 is HItemID. It is hidden from the user but still read when a row is
                // picked.
                frmHlp.grdShow.Columns[0].Visible = false;
                frmHlp.ShowDialog();
                // These indexes follow the SELECT order: 0 is HItemID, 1 is the number and 2 is
                // the name.
                int i_Item = 0;
                int i_Num = 1;
                int i_Name = 2;
                // Any OKTag value other than OK counts as a cancel and returns false.
                if (frmHlp.OKTag == ClsPub.Enum_OKTag.OK)
                {
                    // The selection goes into oModel, not omodel. The values come from the grid's
                    // current row, which is the row the user last focused.
                    oModel = new ClsK3_Unit_Model();
                    oModel.HItemID = ClsPub.isLong(frmHlp.grdShow.Rows[frmHlp.grdShow.CurrentRow.Index].Cells[i_Item].Value);
                    oModel.HNumber = ClsPub.isStrNull(frmHlp.grdShow.Rows[frmHlp.grdShow.CurrentRow.Index].Cells[i_Num].Value);
                    oModel.HName = ClsPub.isStrNull(frmHlp.grdShow.Rows[frmHlp.grdShow.CurrentRow.Index].Cells[i_Name].Value);
                }
                else
                {
                    return false;
                }
                frmHlp.Dispose();
                frmHlp = null;
                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// Doubles single quotes for SQL literals, and a null value is returned unchanged.
        /// </summary>
        private static string SqlEscape(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

    }
}
