/*
 * Loads one Gy_ErrWorkPrice row into omodel by HItemID or HNumber. Both lookups run through oCn,
 * return false when no row matches, and otherwise hand over to GetInfo. Unlike the conversions
 * through ClsPub used for HPayMoney, GetInfo converts the remaining columns with Convert, ToString
 * and direct casts. Those conversions define what the row must contain for a load to succeed.
 */
using System;
using DBUtility;
using SQLHelper;
using Pub_Class;
using System.Data;

namespace DAL
{
    public class ClsGy_ErrWorkPrice_View:ClsGy_Base_View
    {
        /// <summary>
        /// Replaced with a new instance by every GetInfo call.
        /// </summary>
        public Model.ClsGy_ErrWorkPrice_Model omodel = new Model.ClsGy_ErrWorkPrice_Model();
        ClsCN oCn = new ClsCN();
        public ClsGy_ErrWorkPrice_View()
        {
            MvarReportTitle = "异常工价设置";
            MvarItemKey = "Gy_ErrWorkPrice";
            // List query over rows with HStopflag=0, ordered by HItemID.
            SQLName = "Select HItemID,HNumber 异常工价代码,HName 异常工价项目 from Gy_ErrWorkPrice where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        private static string SqlText(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet oDs = new DataSet();
                // Returns false on zero rows; otherwise the result of GetInfo.
                oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref  ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public override  bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet oDs = new DataSet();
                // The number is quote-escaped by SqlText before being placed between quotes.
                oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref  ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public override  bool GetInfo(DataSet DS)
        {
            try
            {
                this.omodel = new Model.ClsGy_ErrWorkPrice_Model();
                // Convert.ToInt64 throws InvalidCastException on a DBNull value, so HItemID,
                // HParentID and HLevel must be non-null for the load to succeed.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                // DBNull.ToString() yields an empty string, so null text columns load as "" after
                // Trim.
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                // HPayMoney is the one numeric column read through ClsPub rather than Convert.
                omodel.HPayMoney = ClsPub.isSingle(DS.Tables[0].Rows[0]["HPayMoney"]);
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                // Unboxing casts: the column value must be a bool, and a DBNull here raises
                // InvalidCastException, which propagates to the caller.
                omodel.HEndFlag = (bool)DS.Tables[0].Rows[0]["HEndFlag"];
                omodel.HStopflag = (bool)DS.Tables[0].Rows[0]["HStopflag"];
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

    }
}
