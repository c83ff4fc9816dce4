/*
 * Reads records of the Gy_SellStyle table into omodel, looked up by ID or by code. Each lookup
 * returns false on an empty result; otherwise it passes the DataSet to GetInfo, which fills a new
 * model from the first row. The constructor also sets the list query and a view name for the base
 * class.
 */
using System;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
    public class ClsGy_SellStyle_View : DBUtility.ClsGy_Base_View
    {
        public ClsGy_SellStyle_Model omodel = new ClsGy_SellStyle_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_SellStyle_View()
        {
            // Stored for the base class; nothing in this class reads it.
            ViewNameForWeb = "h_v_Gy_SellStyle_ForWeb";
            MvarReportTitle = "销售方式设置";
            MvarItemKey = "Gy_SellStyle";
            // Lists active rows only (HStopflag=0) in HItemID order, with the code and name
            // columns under Chinese captions.
            SQLName = "Select HItemID,HNumber 销售方式代码,HName 销售方式 from Gy_SellStyle where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Only suppresses finalization and releases nothing.
        /// </summary>
        public void Dispose()
        { GC.SuppressFinalize(this); }

        /// <summary>
        /// Doubles single quotes so a code can sit inside a quoted literal; a null code turns into
        /// an empty literal in the concatenation.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #region--GetInfoByID 按ID查询
        public override bool GetInfoByID(Int64 sItemID)
        {

            try
            {
                DataSet oDs;
                // The ID goes into the WHERE clause between quotes; zero rows means false, and the
                // old omodel is left as it was.
                oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion ---GetInfoByID


        #region --GetInfoByNumber--按编码查询
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet oDs;
                // An exact code match that includes stopped rows, because there is no HStopflag
                // condition.
                oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion   --GetInfoByNumber

        #region --  GetInfo --读取基础资料信息
        /// <summary>
        /// Reads only the first row of the first table, so callers must make sure a row exists, as
        /// both lookup methods do.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Replaced on every call, so no field from an earlier record remains.
                omodel = new ClsGy_SellStyle_Model();
                //读取当记表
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
            {
                throw ex;
            }
        }
        #endregion   --GetInfo
    }
}
