/*
 * Loads one row of the Gy_Carbook table into the public omodel field, looked up by HItemID or by
 * HNumber. The constructor fixes the table key, the report title and SQLName, the listing query
 * over rows with HStopflag=0. Each lookup queries through oCn, returns false on an empty result,
 * and otherwise calls GetInfo. GetInfo builds a new model from the first row, reading text columns
 * with ToString and Trim, and the date, parent, level and flag columns through ClsPub converters.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class; 

namespace DAL
{
    public class ClsGy_Carbook_View : ClsGy_Base_View
    {
        public Model.ClsGy_Carbook_Model omodel = new Model.ClsGy_Carbook_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_Carbook_View()
        {
            this.MvarReportTitle = "车辆设置";
            this.MvarItemKey = "Gy_Carbook";
            // Column aliases become the listing headings; only rows with HStopflag=0 appear, in
            // HItemID order.
            this.SQLName = "Select HItemID,HNumber 车牌,HName 品牌 from Gy_Carbook where HStopflag=0 Order by HItemID ";
        }

        private static string SqlText(string sValue)
        {
            // Same quote doubling as elsewhere: a'b becomes a''b before it is placed between
            // quotes.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public void Dispose()
        {
            // Only suppresses finalization; no connection or other resource is released here.
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // No row leaves omodel unchanged and returns false without calling GetInfo.
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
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
                // The number is passed through SqlText first, so a code containing a quote still
                // ends up inside one literal.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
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
                omodel = new Model.ClsGy_Carbook_Model();
                // Convert.ToInt64 reads HItemID directly, so a DBNull value there throws
                // InvalidCastException.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                // ToString on DBNull yields an empty string, and Trim drops padding, e.g. 'AB123
                // ' becomes 'AB123'.
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HModel = DS.Tables[0].Rows[0]["HModel"].ToString().Trim();
                omodel.HColor = DS.Tables[0].Rows[0]["HColor"].ToString().Trim();
                omodel.HBuyDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HBuyDate"]);
                omodel.HParentID = ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
