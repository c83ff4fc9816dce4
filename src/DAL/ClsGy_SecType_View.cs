/*
 * Loads one row of Gy_SecType into the public omodel field, found either by HItemID or by HNumber.
 * Each lookup runs a SELECT and returns false when nothing comes back. Otherwise it calls GetInfo,
 * which builds a new model from the first row through the ClsPub conversion helpers. The
 * constructor sets the table key those queries use, a report title and SQLName, a list of rows
 * with HStopflag=0 ordered by HItemID, with display aliases on its columns.
 */
using  System;  
using SQLHelper;
using Pub_Class;
using Model;
namespace DAL
{
    public class ClsGy_SecType_View: DBUtility.ClsGy_Base_View
    {
         private ClsCN oCn = new ClsCN();
         /// <summary>
         /// GetInfo replaces this object on each hit; a failed lookup leaves the previous values in
         /// place.
         /// </summary>
         public ClsGy_SecType_Model omodel = new ClsGy_SecType_Model();
         public ClsGy_SecType_View()
        {
            MvarReportTitle = "服务类型设置";
            MvarItemKey = "Gy_SecType";
            SQLName = "Select HItemID,HNumber 服务类型代码,HName 服务类型 from Gy_SecType where HStopflag=0 Order by HItemID ";
        }
         #region IDisposable 成员

         public void Dispose()
         {
             GC.SuppressFinalize(this);
         }

         #endregion
        /// <summary>
        /// 查询单条记录
        /// </summary>
        /// <param name="sItemID">Item ID。</param>
        /// <returns>布尔值</returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // sItemID is concatenated inside quotes, so 15 yields Where HItemID='15'.
                System.Data.DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey
                        + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception er)
            {
                throw er;
            }
        }
        /// <summary>
        /// 查询单条记录
        /// </summary>
        /// <param name="sNumber">编码。</param>
        /// <returns>布尔值</returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                System.Data.DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey
                        + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                // If several rows share the number, GetInfo keeps only the first row returned.
                return GetInfo(DS);
            }
            catch (Exception er)
            {
                throw er;
            }
        }
        /// <summary>
        /// 将查询结果吧值返回到本类中
        /// </summary>
        public override bool GetInfo(System.Data.DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_SecType_Model();
                // Every column is read from Rows[0] by name. A column absent from the result makes
                // the DataRow indexer throw, and the catch below rethrows that exception.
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
            catch (Exception er)
            {
                throw er;
            }
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlStr(string s)
        {
            // Doubles single quotes so a value like a'b is sent as 'a''b'. Null passes through
            // unchanged and concatenates as an empty string.
            return s == null ? null : s.Replace("'", "''");
        }

    }
}
