/*
 * Loads one Gy_ExpenseStatus record into a model object, found either by HItemID or by HNumber. It
 * also gives the base view class its table name, a display title and a list query of active rows.
 * Both lookups build SQL from MvarItemKey, run it through this class's ClsCN instance and return
 * false when no row comes back. Otherwise they pass the DataSet to GetInfo, which fills omodel
 * from the first row, so callers read omodel after a true return.
 */
using System;
using System.Data;
using Pub_Class;
using DBUtility;
using Model;
using SQLHelper;
namespace DAL
{
    public class ClsGy_ExpenseStatus_View : ClsGy_Base_View
    {
        /// <summary>
        /// Holds the record from the last lookup that matched. A lookup with no match returns false
        /// and leaves the earlier contents here unchanged.
        /// </summary>
        public ClsGy_ExpenseStatus_Model omodel = new ClsGy_ExpenseStatus_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_ExpenseStatus_View()
            : base()
        {
            MvarReportTitle = "费用情况设置";
            MvarItemKey = "Gy_ExpenseStatus";
            // MvarItemKey has to be set here, because every lookup concatenates it into its SQL as
            // the table name.
            SQLName = "Select HItemID,HNumber 费用情况代码,HName 费用情况 from Gy_ExpenseStatus where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            // Releases nothing; it only tells the garbage collector to skip finalization for this
            // object.
            GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue)
        {
            // Doubles single quotes so the text stays inside a quoted SQL literal, e.g. it's
            // becomes it''s. A null value becomes an empty literal.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // For sItemID 15 the query reads Select * from Gy_ExpenseStatus Where
                // HItemID='15'.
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
                // If several rows share the number, GetInfo loads whichever row the database
                // returns first.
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
                // A new model is created so that no field from an earlier lookup survives. Only
                // row 0 is read, and if a named column is absent the row indexer throws.
                omodel = new ClsGy_ExpenseStatus_Model();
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
