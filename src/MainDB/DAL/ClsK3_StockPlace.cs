/*
 * Reads warehouse positions from the h_v_K3_StockPlace view, by id, by number, or by number within
 * HSPGroupID 71, copying the first matching row into omodel. The constructor also sets the list
 * queries the base view class uses, one by relation to material and one of active rows ordered by
 * number. RefreshViewByWH opens a picker dialog listing the positions of one warehouse. If the
 * user confirms, it stores the chosen row in the inherited oModel field, not in omodel.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;
using Pub_Control;
using System.Windows.Forms;

namespace DAL
{
    /// <summary>
    ///  数据访问控制视图类
    /// </summary>
    public class ClsK3_StockPlace_View : ClsGy_Base_View
    {
        /// <summary>
        /// 此控制类应用的基本数据模型
        /// </summary>
        public Model.ClsK3_StockPlace_Model omodel = new Model.ClsK3_StockPlace_Model();

        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsK3_StockPlace_View()
        {
            MvarReportTitle = "仓位设置";
            // The key names a view, not a table; it also serves as the DataSet table name in every
            // query.
            MvarItemKey = "h_v_K3_StockPlace";
            SQLNameByRelation = "Select HItemID,HNumber 仓位代码,HName 仓位 from h_v_K3_StockPlaceByMater  ";
            SQLName = "Select HItemID,HNumber 仓位代码,HName 仓位 from h_v_K3_StockPlace where HStopflag=0 Order by HNumber ";
            SQLList = "Select * from "
                   + MvarItemKey + " ";
        }

        /// <summary>
        /// Only suppresses finalization; neither oCn nor the form is released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Escapes single quotes by doubling them; null yields an empty string.
        /// </summary>
        private static string QuoteSql(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet objDs = null;
                // The id goes in as a quoted literal, e.g. HItemID='42'. Zero rows returns false,
                // and omodel keeps its earlier contents.
                objDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (objDs.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(objDs);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet objDs = null;
                objDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + QuoteSql(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (objDs.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(objDs);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Same as GetInfoByNumber, but only rows whose HSPGroupID is 71 can match. A number that
        /// exists only in another group returns false.
        /// </summary>
        public bool GetInfoByNumber_TB(string sNumber)
        {
            try
            {
                DataSet objDs = null;
                objDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + QuoteSql(sNumber)
                    + "' and HSPGroupID=71 "
                    , MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (objDs.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(objDs);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Fresh model first; only the five columns below are copied, and other model
                // fields keep their defaults.
                omodel = new ClsK3_StockPlace_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HSPGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSPGroupID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 显示查看窗体
        /// </summary>
        /// <returns></returns>
        public virtual bool RefreshViewByWH(long sWHID)
        {
            try
            {
                frmHlpInfo_View oFrm = new frmHlpInfo_View();
                // Lists only the positions of warehouse sWHID, ordered by number. The column order
                // id, number, name fixes the cell indexes read after the dialog closes.
                string sSql = "Select HitemID,HNumber 仓位代码,HName 仓位 from h_v_K3_StockPlaceByWH where "
                    + " HWhID=" + sWHID.ToString()
                    + "  Order by HNumber ";

                /// 显示界面
                oFrm.sTitle = MvarReportTitle;
                oFrm.sBill = MvarItemKey;
                // The search box starts with the inherited WherePart text.
                oFrm.txtFindInfo.Text = WherePart;
                DataSet MyDS;
                /// 建立数据源表
                ClsSqlHelper oPubHelper = new ClsSqlHelper();
                // This query goes through a new ClsSqlHelper, not oCn, and reports no execution
                // info.
                MyDS = oPubHelper.RunProcReturn(sSql, MvarItemKey);
                // An empty result returns false before any dialog is shown.
                if (MyDS == null || MyDS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                oFrm.grdShow.DataSource = MyDS.Tables[0].DefaultView;

                MyDS.Dispose();
                MyDS = null;

                /// 列显示
                oFrm.grdShow.SuspendLayout();
                // Hides the id column; its value is still read from cell 0 after selection.
                oFrm.grdShow.Columns[0].Visible = false;
                ///显示
                oFrm.ShowDialog();

                //程序的关键部分
                int SItemID = 0;
                // Cell indexes match the SELECT order above: 0 id, 1 number, 2 name.
                int SNumber = 1;
                int SName = 2;
                if (oFrm.OKTag == ClsPub.Enum_OKTag.OK)
                {
                    // Result goes into the base class's oModel as a new ClsGy_Base_Model; omodel
                    // is left unchanged. Cancelling returns false.
                    oModel = new ClsGy_Base_Model();
                    oModel.HItemID = ClsPub.isLong(oFrm.grdShow.Rows[
                        oFrm.grdShow.CurrentRow.Index].Cells[SItemID].Value);
                    oModel.HNumber = ClsPub.isStrNull(oFrm.grdShow.Rows[
                        oFrm.grdShow.CurrentRow.Index].Cells[SNumber].Value);
                    oModel.HName = ClsPub.isStrNull(oFrm.grdShow.Rows[
                        oFrm.grdShow.CurrentRow.Index].Cells[SName].Value);
                }
                else
                {
                    return false;
                }

                /// 考虑关闭时释放
                oFrm.Dispose();
                oFrm = null;
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
