/*
 * Loads one currency record from the h_v_K3_Currency view into omodel, found by internal ID or by
 * number. The same view serves as MvarItemKey and as the source of the lookup list. GetInfoByID
 * and GetInfoByNumber return false when no row matches, and otherwise GetInfo fills a new model
 * from the first row. Text fields are read with ToString().Trim(), and the stop flag goes through
 * ClsPub.isBool.
 */
using System;
using System.Data;
using Model;
using SQLHelper;
using DBUtility;
using Pub_Class;
namespace DAL
{
    /// <summary>
    /// K3_Currency_View 模型。  
    /// </summary>
    public class ClsK3_Currency_View : ClsGy_Base_View
    {
        /// <summary>
        /// K3_Currency_model
        /// </summary>
        public ClsK3_Currency_Model omodel = new ClsK3_Currency_Model();
        /// <summary>
        /// ClsK3_Currency_View
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// ClsK3_Currency_View
        /// </summary>        
        public ClsK3_Currency_View()
        {
            MvarReportTitle = "币别设置";
            // MvarItemKey holds a view name here, and both lookups use it directly as their FROM
            // target.
            MvarItemKey = "h_v_K3_Currency";
            // Only active currencies are listed, sorted by number rather than by ID.
            SQLName = "Select HItemID,HNumber 币别代码,HName 币别 from h_v_K3_Currency where HStopflag=0 Order by HNumber ";
        }
        /// <summary>
        /// Dispose
        /// </summary>        
        public void Dispose() { GC.SuppressFinalize(this); }
        /// <summary>
        /// 获取记录集
        /// </summary>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The ID is a long, so it is concatenated without escaping.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        /// <summary>
        /// 获取记录集
        /// </summary>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // The number is escaped before it goes into the literal.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlEscape(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        /// <summary>
        /// 给Model赋值
        /// </summary>
        /// <param name="DS">数据集</param>
        public override Boolean GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsK3_Currency_Model();
                // Convert.ToInt64 throws when HItemID is DBNull. The text columns become empty
                // strings when they are null.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                // The stop flag goes through ClsPub.isBool instead of a direct cast.
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                // HhgNumber is copied as trimmed text like the other string fields.
                omodel.HhgNumber = DS.Tables[0].Rows[0]["HhgNumber"].ToString().Trim();
                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        private static string SqlEscape(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }
    }
}
