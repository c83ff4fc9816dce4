/*
 * Reads one Gy_Appeal record, by key or by number, into the public omodel field, and sets SQLName
 * to the list query. GetInfoByID and GetInfoByNumber query the table through oCn. Each returns
 * false when no row matches; otherwise it passes the result to GetInfo, which copies the first
 * row's columns into a new model.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using SQLHelper;
using Pub_Class;



namespace DAL
{
    public class ClsGy_Appeal_View : ClsGy_Base_View
    {
        public ClsGy_Appeal_Model omodel = new ClsGy_Appeal_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_Appeal_View()
            : base()
        {
            this.MvarReportTitle = "投诉项目设置";
            this.MvarItemKey = "Gy_Appeal";
            // The list shows only rows whose HStopflag is 0, ordered by key, with the number and
            // name columns renamed for display.
            this.SQLName = "Select HItemID,HNumber 投诉项目代码,HName 投诉项目"
                + " from Gy_Appeal where HStopflag=0 Order by HItemID ";

        }

        /// <summary>
        /// Only suppresses finalization; it does not close oCn or release anything else.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The key is written as a quoted literal, so an ID of 7 produces HItemID='7'.
                DataSet oDs = oCn.RunProcReturn("Select * from " + this.MvarItemKey + "" + " Where HItemID='" + sItemID + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return this.GetInfo(oDs);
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
                // Single quotes in the number are doubled and a null number becomes an empty
                // string before it is placed in the literal.
                DataSet oDs = oCn.RunProcReturn("Select * from " + this.MvarItemKey + "" + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return this.GetInfo(oDs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads only row 0, so a caller must make sure at least one row exists, as both lookups
        /// do; any further rows are ignored.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {

                // Starts from a new model, so no value from an earlier lookup carries over into
                // this one.
                this.omodel = new ClsGy_Appeal_Model();
                this.omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                this.omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                this.omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                this.omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                this.omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                this.omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                this.omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                this.omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);                
                this.omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                this.omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
