/*
 * Reads single material records (the 材质 list) from the Gy_MainMaterial table into the public
 * omodel. The constructor puts the table name in MvarItemKey, which both lookups splice into their
 * SELECT, and sets a list query over rows whose HStopflag is 0. GetInfoByID and GetInfoByNumber
 * each fetch rows by one key and return false when none match. Otherwise they pass the DataSet to
 * GetInfo, which maps only the first row onto a fresh model, and callers read omodel after a true
 * result.
 */
using System;
using Pub_Class;
using System.Data;
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class ClsGy_MainMaterial_View : ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_MainMaterial_Model omodel = new ClsGy_MainMaterial_Model();

        public ClsGy_MainMaterial_View()
        {
            MvarReportTitle = "材质";
            MvarItemKey = "Gy_MainMaterial";
            // Listing query: only active rows (HStopflag=0), ordered by HItemID, with the code and
            // name columns given Chinese display captions.
            SQLName = "Select HItemID,HNumber 材质代码,HName 材质名称 from Gy_MainMaterial where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            // Only suppresses finalization; no connection or other resource is released here.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 按内码得到一条记录信息
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is written as a quoted literal, e.g. 42 gives Where HItemID='42';
                // the table name comes from MvarItemKey.
                DataSet oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDS.Tables[0].Rows.Count == 0) return false;
                else
                {
                    return GetInfo(oDS);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 按编码得到一条记录信息
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Null becomes an empty string and each single quote is doubled, so A'B is sent as
                // 'A''B'.
                DataSet oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDS.Tables[0].Rows.Count == 0) return false;
                else
                {
                    return GetInfo(oDS);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 由Ds得到主体记录信息
        /// </summary>
        /// <param name="Ds"></param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is created on each call, so no field from an earlier record
                // survives; if a column is missing the indexer throws and omodel is left partly
                // filled.
                this.omodel = new ClsGy_MainMaterial_Model();
                // Only row 0 is read; any further rows in the DataSet are ignored.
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
            catch (Exception e)
            {
                // Errors are rethrown to the caller; no false result is returned on failure.
                throw e;
            }
        }
      
    }
}
