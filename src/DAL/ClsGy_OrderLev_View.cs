/*
 * Loads one order-level record from the Gy_OrderLev table into omodel, found by internal ID or by
 * number. The lookups return false when nothing matches and otherwise fill omodel from the first
 * row. GetInfo converts columns with Convert calls and direct casts rather than the ClsPub
 * helpers, so the numeric and flag columns must not be null. The constructor's lookup query lists
 * only active rows.
 */
using System;
using System.Data;
using Model;
using SQLHelper;
using DBUtility;
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
namespace DAL
{
    /// <summary>
    /// Gy_OrderLev_View 模型。  
    /// </summary>
    public class ClsGy_OrderLev_View : ClsGy_Base_View
    {
        /// <summary>
        /// Gy_OrderLev_model
        /// </summary>
        public ClsGy_OrderLev_Model omodel = new ClsGy_OrderLev_Model();
        /// <summary>
        /// ClsGy_OrderLev_View
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// ClsGy_OrderLev_View
        /// </summary>        
        public ClsGy_OrderLev_View()
        {
            MvarReportTitle = "订单等级设置";
            MvarItemKey = "Gy_OrderLev";
            // The lookup list shows only rows with HStopflag=0, ordered by internal ID.
            SQLName = "Select HItemID,HNumber 订单等级代码,HName 订单等级 from Gy_OrderLev where HStopflag=0 Order by HItemID "; 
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
                // The ID is a long and needs no escaping.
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
                // The number is escaped so any quote inside it can't close the literal early.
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
                // A new model is created first so that no value from an earlier record remains.
                omodel = new ClsGy_OrderLev_Model();
                // Convert.ToInt64 and the (bool) casts below throw InvalidCastException on a
                // DBNull value. Text columns are safe, because DBNull.ToString() returns an empty
                // string before Trim.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);                
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]); ;
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]); ;
                omodel.HEndFlag = (bool)DS.Tables[0].Rows[0]["HEndFlag"];
                omodel.HStopflag = (bool)DS.Tables[0].Rows[0]["HStopflag"];
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // HYX is read as a 16-bit integer, so any value above 32767 throws
                // OverflowException.
                omodel.HYX = Convert.ToInt16(DS.Tables[0].Rows[0]["HYX"]);                 
                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// Doubles single quotes for SQL literals, and a null value is returned unchanged.
        /// </summary>
        private static string SqlEscape(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }
    }
}
