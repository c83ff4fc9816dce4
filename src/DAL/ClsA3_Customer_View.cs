/*
 * Loads one customer record from the view named in MvarItemKey, looked up either by internal ID or
 * by number. Each lookup hands the result to GetInfo, which copies the first matching row into
 * omodel. The constructor also sets the list query, which returns only rows with HStopflag=0,
 * ordered by HNumber. When no row matches, a lookup returns false and omodel is left as it was.
 */
using System;
using DBUtility;
using Model;
using SQLHelper;
using System.Data;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 客户设置
    /// </summary>
    public class ClsA3_Customer_View : ClsGy_Base_View
    {

        /// <summary>
        /// GetInfo replaces this with a fresh model each time it runs, so read it only after a
        /// lookup returns true.
        /// </summary>
        public ClsA3_Customer_Model omodel = new Model.ClsA3_Customer_Model();
        ClsCN oCn = new ClsCN();
        public ClsA3_Customer_View()
        {
            MvarReportTitle = "客户设置";
            MvarItemKey = "h_v_A3_Customer";//表名
            SQLName = "Select HItemID,HNumber 客户代码,HName 客户 from h_v_A3_Customer where HStopflag=0 Order by HNumber ";
            
        }


        #region IDispose 成员

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion
 
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // sItemID is a long, so the quoted value is always numeric; the DataSet table is
                // named after the view.
                DataSet tmpDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
                if (tmpDS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(tmpDS);
            }
            catch (Exception Err)
            { throw (Err); }

        }
 
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // A null number becomes an empty string and single quotes are doubled, so O'Brien
                // is sent as O''Brien inside the literal.
                DataSet tmpDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
                if (tmpDS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(tmpDS);
            }
            catch (Exception Err)
            { throw (Err); }
        }
   
 
        /// <summary>
        /// Reads only row 0 of table 0 and trims the text columns; an empty table would throw on
        /// Rows[0], which is why both lookups check the row count first.
        /// </summary>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsA3_Customer_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                return true;
            }
            catch (Exception Err)
            { throw (Err); }
        }
    }
}
