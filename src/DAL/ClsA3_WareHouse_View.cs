/*
 * Loads warehouse records from the h_v_A3_WareHouse view into omodel for lookups by ID or by
 * number. GetInfoByID and GetInfoByNumber query that view through oCn, return false when nothing
 * matches and otherwise pass the DataSet to GetInfo, which copies the first row into a fresh
 * model. Callers read omodel after a true return.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Control;
using DBUtility;
using Pub_Class;
using Model;
namespace DAL
{
    public class ClsA3_WareHouse_View : DBUtility.ClsGy_Base_View
    {
        public Model.ClsA3_WareHouse_Model omodel = new Model.ClsA3_WareHouse_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsA3_WareHouse_View()
        {
            this.MvarReportTitle = "仓库设置";
            this.MvarItemKey = "h_v_A3_WareHouse";
            // The list shows only rows with HStopflag=0, but the ID and number lookups below do
            // not filter on it, so a stopped warehouse still loads by ID or number.
            this.SQLName = "Select HItemID,HNumber 仓库代码,HName 仓库 from h_v_A3_WareHouse where HStopflag=0 Order by HNumber ";

        }

        private static string SqlStr(string s)
        {
            // Doubles each single quote so the value stays inside its quoted literal, e.g. a'b
            // becomes a''b; null becomes an empty string.
            return s == null ? "" : s.Replace("'", "''");
        }

        #region IDisposable 成员

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The ID is written as a quoted literal, e.g. 42 gives HItemID='42'.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(ds);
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
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public override bool GetInfo(DataSet DS)
        {
            try
            {
                this.omodel = new Model.ClsA3_WareHouse_Model();
                // Convert.ToInt64 throws on a DBNull HItemID, while the string columns below turn
                // DBNull into an empty string through ToString before Trim.
                this.omodel.HItemID = System.Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                this.omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                this.omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                this.omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                this.omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                this.omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
