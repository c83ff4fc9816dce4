/*
 * Reads customers from the h_v_IF_Customer view by ID or by number and copies the first matching
 * row into omodel. Both lookups return false when nothing matches and otherwise hand the result to
 * GetInfo, which builds a fresh model. SQLName holds the listing query of active customers in
 * HItemID order.
 */
using System;
using Pub_Class;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using DBUtility;
using Model;

namespace DAL
{
    /// <summary>
    /// 客户档案表
    /// </summary>
    public class ClsIF_Customer_View : ClsGy_Base_View
    {
        public ClsGy_Customer_Model omodel = new ClsGy_Customer_Model();

        private ClsCN oCn = new ClsCN();

        public ClsIF_Customer_View()
        {
            MvarReportTitle = "客户设置";
            MvarItemKey = "h_v_IF_Customer";
            SQLName = "Select HItemID,HNumber 客户代码,HName 职员 from h_v_IF_Customer where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Only stops finalization; no connection is closed here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        private static string SqlStr(string sValue)
        {
            return (sValue == null ? "" : sValue).Replace("'", "''");
        }

        /// <summary>
        /// 按ID获取基本信息
        /// </summary>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // With no match, omodel keeps the values of the previous lookup.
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
                // The number goes through SqlStr, so a quote in it cannot end the SQL literal
                // early.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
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
                // A new model each time means only HItemID, HNumber and HName are set, and every
                // other field has the model's defaults rather than values from an earlier
                // customer. The caller must pass a set with at least one row, or Rows[0] throws.
                omodel = new ClsGy_Customer_Model();

                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim(); 
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
