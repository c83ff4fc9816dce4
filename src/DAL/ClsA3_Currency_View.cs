/*
 * Loads one currency record from the h_v_A3_Currency view into omodel, looked up either by
 * internal ID or by code. Both lookups run a query through oCn and, when a row comes back, hand
 * the DataSet to GetInfo. GetInfo copies the first row into a new model. The constructor also sets
 * the list query, which shows only currencies whose HStopflag is 0, ordered by code.
 */
using System;
using System.Data;
using System.Linq;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;


namespace DAL
{
    public  class ClsA3_Currency_View : ClsGy_Base_View
    {
        /// <summary>
        /// Replaced by a new instance on every successful GetInfo, so it only ever holds the last
        /// record that was loaded.
        /// </summary>
        public ClsA3_Currency_Model omodel = new ClsA3_Currency_Model();
        ClsCN oCn = new ClsCN();
        public ClsA3_Currency_View()
        {
            MvarReportTitle = "币别设置";
            MvarItemKey = "h_v_A3_Currency";
            // The list hides stopped currencies. GetInfoByID and GetInfoByNumber do not filter on
            // HStopflag, so they still find stopped ones.
            SQLName = "Select HItemID,HNumber 币别代码,HName 币别 from h_v_A3_Currency where HStopflag=0 Order by HNumber ";
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            DataSet DS;
            try
            {
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        public override bool GetInfoByNumber(String sNumber)
        {
            DataSet DS;
            try
            {
                // A null code becomes an empty string, and single quotes are doubled so the value
                // stays inside the SQL literal; for example, A'B is sent as 'A''B'.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                else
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
                // A fresh model means no field from an earlier lookup can survive into this one.
                // Only row 0 is read, even if the query returned more.
                omodel = new ClsA3_Currency_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
