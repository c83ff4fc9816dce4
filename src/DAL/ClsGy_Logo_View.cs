/*
 * Loads one brand record from the Gy_Logo table by numeric item ID or by brand code, and fills the
 * public omodel from the first returned row. The two lookup methods build the query, return false
 * when nothing matches, and otherwise hand the DataSet to GetInfo. SQLName gives a two-column pick
 * list of brands that are not stopped, ordered by HItemID.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 品牌 简码表
    /// </summary>
    public class ClsGy_Logo_View : ClsGy_Base_View
    {
        /// <summary>
        /// Holds the last record loaded. GetInfo replaces it with a new instance on each successful
        /// read, and a lookup that finds no row leaves the previous value in place.
        /// </summary>
        public Model.ClsGy_Logo_Model omodel = new Model.ClsGy_Logo_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_Logo_View()
        {
            MvarReportTitle = "品牌";
            MvarItemKey = "Gy_Logo";
            SQLName = "Select HItemID,HNumber 品牌代码,HName 品牌名称 from Gy_Logo where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Doubles every single quote so that a value can sit inside a '...' SQL literal; for
        /// example O'Neil becomes O''Neil. A null input comes back as null.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // MvarItemKey ("Gy_Logo") serves as both the table name and the DataSet table
                // name. The numeric ID is written as a quoted literal, and any message is written
                // into the shared static ClsPub.sExeReturnInfo.
                DataSet DsInfo = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (DsInfo.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(DsInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet DsInfo = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (DsInfo.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(DsInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads only Rows[0] and ignores any further rows. An empty table or a missing column
        /// throws, so callers check the row count first, as the two lookups do.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new Model.ClsGy_Logo_Model();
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
 
    }
}
