/*
 * Reads one customer record from h_v_K3_Customer into omodel by HItemID or HNumber. It also sets
 * the list query, the full-list query and the title for the base view class. Each lookup returns
 * false when nothing matches. Otherwise GetInfo copies a few columns of the first row into a new
 * model.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;
using SQLHelper;
namespace DAL
{
    public class ClsK3_Customer_View : ClsGy_Base_View
    {
        /// <summary>
        /// Holds the last customer found. A lookup that fails leaves it as it was.
        /// </summary>
        public ClsK3_Customer_Model omodel = new ClsK3_Customer_Model();
        private ClsCN oCn = new ClsCN();

        public ClsK3_Customer_View()
            : base()
        {
            MvarReportTitle = "客户设置";
            // Lookups and SQLList use this name as their table source.
            MvarItemKey = "h_v_K3_Customer";
            // The pick list shows only rows with HStopflag=0 and HEndflag=1, ordered by HNumber
            // rather than by id.
            SQLName = "Select HItemID,HNumber 客户代码,HName 客户 from h_v_K3_Customer where HStopflag=0 and HEndflag=1 Order by HNumber ";
            // Selects every row and column, with no stop-flag filter.
            SQLList = "Select * from " + MvarItemKey + " ";
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue)
        {
            // Doubles quotes so a value such as o'k becomes o''k; null gives an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // For id 42 the condition is HItemID='42'.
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
                // The number is escaped first. With duplicate numbers, only the first row returned
                // is loaded.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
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
                // A new model stops earlier values from carrying over. Only six columns are read,
                // and a missing one throws.
                omodel = new ClsK3_Customer_Model();
                // DBNull here makes Convert.ToInt64 throw.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
