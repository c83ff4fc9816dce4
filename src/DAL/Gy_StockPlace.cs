/*
 * Reads one stock place record from Gy_StockPlace into a ClsGy_StockPlace_Model, by HItemID or by
 * HNumber, for the base view class. Each lookup returns false when no row matches, leaving omodel
 * untouched; otherwise GetInfo rebuilds omodel from the first row. SQLName lists the stock places
 * whose HStopflag is 0, ordered by HItemID, with display captions.
 */
using System;
using System.Windows.Forms;
using System.Data;
using SQLHelper;
using Model;
using Pub_Class;
using DBUtility;

namespace DAL
{
    public class ClsGy_StockPlace_View : ClsGy_Base_View
    {
        /// <summary>
        /// A connection object owned by this view and used by both lookups.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_StockPlace_Model omodel = new ClsGy_StockPlace_Model();

        public ClsGy_StockPlace_View()
        {
            MvarReportTitle = "仓位设置";
            MvarItemKey = "Gy_StockPlace";
            SQLName = "Select HItemID,HNumber 仓位代码,HName 仓位 from Gy_StockPlace where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            // Only suppresses finalization; there is no other cleanup.
            GC.SuppressFinalize(this);
        }
        #region
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                DataSet Ds = new DataSet();
                // The numeric ID is inlined inside quotes. For example, 12 becomes "HItemID='12'".
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet Ds = new DataSet();
                // Quotes in the number are doubled before concatenation. A null number becomes an
                // empty string, so the query matches HNumber=''.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? null : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Replaced per call, so a stock place read after another never keeps the first
                // one's values.
                omodel = new ClsGy_StockPlace_Model();

                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                // The group ID and standard flag are the two fields beyond the common item
                // columns.
                omodel.HSPGroupID= ClsPub.isLong(Ds.Tables[0].Rows[0]["HSPGroupID"]);
                omodel.HStandard = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStandard"]);
                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        #endregion		
    }
}
