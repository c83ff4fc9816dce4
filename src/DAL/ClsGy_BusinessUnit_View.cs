/*
 * Loads one business-unit row from the Gy_BusinessUnit table into a model object for the base view
 * class. The constructor fills in the base view's title, table key and lookup query. GetInfoByID
 * and GetInfoByNumber each query on that key and return false when no row matches. Otherwise they
 * pass the DataSet to GetInfo, which copies the first row's columns into a new omodel. After a
 * true return, callers read the result from omodel.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;


namespace DAL
{
    public class ClsGy_BusinessUnit_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Holds the row from the last successful lookup; GetInfo builds a new instance each time,
        /// so values from an earlier lookup never carry over.
        /// </summary>
        public Model.ClsGy_BusinessUnit_Model omodel = new Model.ClsGy_BusinessUnit_Model();
        ClsCN oCn = new ClsCN();
        public ClsGy_BusinessUnit_View()
    
            : base()
        {
            MvarReportTitle = "事业部设置";
            MvarItemKey = "Gy_BusinessUnit";
            // The lookup query lists only rows with HStopflag=0, ordered by HItemID, and gives the
            // number and name columns display aliases.
            SQLName = "Select HItemID,HNumber 事业部代码,HName 事业部 from Gy_BusinessUnit where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; Convert.ToString turns a null object into an empty string.
        /// </summary>
        private static string SqlText(object sValue)
        {
            return Convert.ToString(sValue).Replace("'", "''");
        }
   
        public void Dispose()
        {
            // This only tells the garbage collector to skip finalization for this instance.
            GC.SuppressFinalize(this);
        }


        public override  bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The id is written as a quoted literal, e.g. 42 gives HItemID='42'; an empty
                // result returns false before GetInfo can index a missing row.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);

            }
            catch (Exception E)
            {
                throw E;
            }

        }


        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);

            }
            catch (Exception E)
            {
                throw E;
            }
        }


        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Only the first row of the first table is read, so if several rows match, the
                // rest are ignored.
                omodel = new Model.ClsGy_BusinessUnit_Model();
                omodel.HItemID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HMakeTime = Pub_Class.ClsPub.isDate(Ds.Tables[0].Rows[0]["HMakeTime"]);
                return true;
            }
            catch (Exception E)
            {
                // The exception is rethrown unchanged, so callers see either true or an exception,
                // never false from a failed conversion.
                throw E;
            }

        }
}
}
