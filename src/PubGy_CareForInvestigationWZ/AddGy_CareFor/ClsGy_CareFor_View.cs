/*
 * Reads single care-item records from Gy_CareFor into omodel. GetInfoByID and GetInfoByNumber each
 * query by one key and return false when nothing matches. Otherwise they hand the DataSet to
 * GetInfo, which builds a fresh model from the first row. SQLName lists only active items, ordered
 * by HItemID.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;
using System.Data.Sql;

namespace DAL
{
    public class ClsGy_CareFor_View : ClsGy_Base_View
    {
        public ClsGy_CareFor_Model omodel = new ClsGy_CareFor_Model();
        /// <summary>
        /// Private connection object used by both lookups.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        public ClsGy_CareFor_View()
        {
            MvarReportTitle = "关怀项目设置";
            MvarItemKey = "Gy_CareFor";
            SQLName = "Select HItemID,HNumber 关怀项目代码,HName 关怀项目 from Gy_CareFor where HStopflag=0 Order by HItemID ";
        }
        private static string SafeSql(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        /// <summary>
        /// Only suppresses finalization; no resource is released.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet Ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(Ds);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {

                // Matches the number exactly and includes stopped items, unlike the SQLName list,
                // which filters on HStopflag=0.
                DataSet Ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SafeSql(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(Ds);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// 根据表明数据集Ds填充对象属性
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is made on each call, so no field from an earlier record survives;
                // code holding the old omodel reference keeps the old values.
                omodel = new ClsGy_CareFor_Model();

                // Rows[0] throws on an empty table; both lookups check the row count first, but a
                // direct caller must pass at least one row.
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
            catch (Exception Err)
            {
                throw Err;
            }
        }
    }
}
