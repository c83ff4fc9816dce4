/*
 * Loads one company-kind record from Gy_ComKind into the public omodel field. A lookup by HItemID
 * or by HNumber runs a SELECT through the ClsCN connection and returns false on an empty result.
 * Otherwise GetInfo builds a fresh ClsGy_ComKind_Model from the first row. SQLName is the list
 * query used for browsing, limited to rows whose HStopflag is 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Model;
using Pub_Class;
using SQLHelper;
using DBUtility;
using Pub_Control;

namespace DAL
{
    /// <summary>
    /// 公司性质查询类
    /// </summary>
    public class ClsGy_ComKind_View : ClsGy_Base_View
    {
        #region 构造函数
        /// <summary>
        /// Holds the last successfully loaded record; each GetInfo call replaces it with a new
        /// instance.
        /// </summary>
        public ClsGy_ComKind_Model omodel = new ClsGy_ComKind_Model();
        public ClsGy_ComKind_View()
        {
            //初始化属性
            MvarReportTitle = "公司性质设置";
            MvarItemKey = "Gy_ComKind";
            SQLName = "Select HItemID,HNumber 公司性质代码,HName 公司性质 from Gy_ComKind where HStopflag=0 Order by HItemID ";
        }
        ClsCN oCn = new ClsCN();

        public void Dispose()
        {
            // Suppresses finalization only; the ClsCN field is not touched.
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string SafeSql(string sValue)
        {
            // Escapes quotes by doubling them, e.g. x'y becomes x''y, so the value stays inside
            // its SQL string literal; null is returned as null.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #region 取数方法
        /// <summary>
        /// 根据ID取公司性质明细
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The id is an Int64, so it is concatenated without escaping;
                // ClsPub.sExeReturnInfo receives any error text from the call.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) { return false; }
                return GetInfo(DS);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 根据编码取公司性质明细
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SafeSql(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // No match returns false and leaves omodel as it was.
                if (DS.Tables[0].Rows.Count == 0) { return false; }
                return GetInfo(DS);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 明细取数
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is created before mapping, so no field survives from an earlier
                // record.
                omodel = new ClsGy_ComKind_Model();
                // Each column value goes through a ClsPub conversion helper; naming a column
                // absent from the result makes the indexer throw, which propagates to the caller.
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
            catch (Exception ex)
            { throw ex; }
        }
        #endregion
    }
}
