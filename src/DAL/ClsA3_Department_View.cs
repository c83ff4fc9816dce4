/*
 * Loads one department row from the h_v_A3_Department view into the public omodel field, looking
 * it up either by HItemID or by HNumber. Both lookups build a SELECT and return false when no row
 * comes back. Otherwise they hand the DataSet to GetInfo, which replaces omodel with a fresh model
 * filled from the first row. The constructor sets the key used in those queries, a report title
 * and SQLName, a list query of rows with HStopflag=0 ordered by HNumber, with display aliases on
 * its columns.
 */
using System;  
using System.Data;  
using SQLHelper;
using Pub_Class;
using Model;
namespace DAL
{
   public  class ClsA3_Department_View: DBUtility.ClsGy_Base_View
    {
       /// <summary>
       /// GetInfo replaces this object on each successful lookup; a lookup that finds no row leaves
       /// the previous values in place.
       /// </summary>
       public Model.ClsA3_Department_Model omodel = new Model.ClsA3_Department_Model();
        private ClsCN oCn = new ClsCN();
       public ClsA3_Department_View()
       {
           MvarReportTitle = "部门设置";
           MvarItemKey = "h_v_A3_Department";
           SQLName = "Select HItemID,HNumber 部门代码,HName 部门 from h_v_A3_Department where HStopflag=0 Order by HNumber ";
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
               // The numeric ID is concatenated inside quotes, so ID 42 produces Where
               // HItemID='42'.
               DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey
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
               DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey
                       + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
               if (DS.Tables[0].Rows.Count == 0) return false;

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
       public override bool GetInfo(DataSet DS)
       {
           try
           {
               omodel = new ClsA3_Department_Model();
               // Only the first row is read, so if a number matches several rows the rest are
               // ignored. A DBNull in a text column becomes an empty string here, since
               // DBNull.ToString() returns "".
               omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
               omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
               omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
               omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
               omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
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
           // Doubling single quotes keeps a value as one SQL literal, so a'b is sent as 'a''b'.
           // Null stays null, and a null concatenated into the query reads as empty text, giving
           // ''.
           return s == null ? null : s.Replace("'", "''");
       }
    }
}
