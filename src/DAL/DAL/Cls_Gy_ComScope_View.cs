/*
 * Reads Gy_ComScope records for lookup. The constructor sets the table key and SQLName, which
 * lists rows with HStopflag=0 ordered by HItemID. GetInfoByID or GetInfoByNumber query the table
 * and return false when it is empty. Otherwise they call GetInfo, which replaces omodel with a
 * model built from the first returned row. A true return is the signal that omodel now holds the
 * requested record.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using SQLHelper;
using Model;
using System.Windows.Forms;
namespace DAL
{
    public class ClsGy_ComScope_View : ClsGy_Base_View
    {
        
        /// <summary>
        /// The current record; GetInfo assigns a new instance on each successful lookup.
        /// </summary>
        public ClsGy_ComScope_Model omodel = new ClsGy_ComScope_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_ComScope_View()
        {
            this.MvarReportTitle = "公司规模设置";
            this.MvarItemKey = "Gy_ComScope";
            // The aliased columns give the grid its captions, and HStopflag=0 hides stopped
            // entries.
            this.SQLName = "Select HItemID,HNumber 公司规模代码,HName 公司规模 from Gy_ComScope where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {

            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Turns each ' into '' so the text stays inside its quoted literal; null becomes an empty
        /// string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        /// <summary>
        /// 定位并取数据
        /// </summary>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {

                DataSet ds;
                // The numeric id is written straight into the SQL text between quotes.
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'",
                    MvarItemKey, ref ClsPub.sExeReturnInfo);
                // The row check comes first because GetInfo indexes Rows[0] without checking the
                // count.
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(ds);

            }
            catch (Exception err)
            {

                throw err;

            }

        }

        /// <summary> 
        /// 定位
        /// </summary>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {

                DataSet ds;
                // Only the first of any duplicate numbers reaches the model.
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'",
                    MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(ds);

            }
            catch (Exception err)
            {

                throw err;

            }
        }
        /// <summary>
        /// 赋数据库值到类
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Replacing the model avoids carrying values over from an earlier record.
                this.omodel = new Model.ClsGy_ComScope_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                // Flag columns go through isBool and numeric ones through isLong before being
                // stored on the model.
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);


                return true;

            }
            catch (Exception err)
            {

                throw err;

            }
        }
    }

}
