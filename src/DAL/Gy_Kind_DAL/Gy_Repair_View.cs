/*
 * Reads one Gy_Repair row into omodel by HItemID or by HNumber, and sets the title, table key and
 * active-row list query that the base view class uses. Each lookup returns false when the query
 * yields no rows. Otherwise it delegates to GetInfo, which copies the first row's columns into a
 * new model through the ClsPub conversion helpers. Callers check the boolean result and then read
 * omodel.
 */
using System;
using System.Data;
using Pub_Class;
using DBUtility;
using Model;
using SQLHelper;
namespace DAL
{
    public class ClsGy_Repair_View : ClsGy_Base_View
    {
        /// <summary>
        /// Replaced on every successful lookup. When a lookup finds nothing, it keeps whatever the
        /// previous match loaded.
        /// </summary>
        public ClsGy_Repair_Model omodel = new ClsGy_Repair_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_Repair_View()
            : base()
        {
            MvarReportTitle = "维修项目设置";
            MvarItemKey = "Gy_Repair";
            // The list query shows only rows with HStopflag=0, sorted by HItemID, under aliased
            // column headings.
            SQLName = "Select HItemID,HNumber 维修项目代码,HName 维修项目 from Gy_Repair where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            // No resources are freed here; finalization is simply suppressed.
            GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue)
        {
            // Escapes quotes by doubling them, e.g. a'b becomes a''b, and turns null into an empty
            // string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The numeric id is written inside quotes, e.g. HItemID='7' for id 7.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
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
                // The number is escaped before it is concatenated. When more than one row matches,
                // only the first is loaded.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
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
                // Starting from a new model means no value from a previous record leaks into this
                // one. Any column missing from the DataSet makes the indexer throw.
                omodel = new ClsGy_Repair_Model();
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
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
