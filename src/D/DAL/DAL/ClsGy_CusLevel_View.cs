/*
 * Loads one row of the Gy_CusLevel table into the public omodel field, found by HItemID or by
 * HNumber. The constructor sets the table key, the report title and SQLName, which lists rows with
 * HStopflag=0 in HItemID order. Both lookups query through oCn, return false when no row comes
 * back, and otherwise hand the DataSet to GetInfo. GetInfo creates a new model and fills it from
 * the first row using ClsPub converters.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;

namespace DAL
{
	/// <summary>
	/// 客户等级设置
	///	代码规则：四级管理，一、二、三级规定为销售、采购统一的客户等级编制规则，
	///				四级由企业自己编制，如二级客户编码为：0101，就表示销售、采购客户都属于二级客户，
	///						但根据客户类别表部分属性，卷纸厂客户编码，就为0101+"品种代码"+"规格型号代码"
	/// </summary>
    public class ClsGy_CusLevel_View : ClsGy_Base_View
    {
        /// <summary>
        /// Replaced by a new object on each successful GetInfo; a reference held from before keeps
        /// the earlier values.
        /// </summary>
        public Model.ClsGy_CusLevel_Model omodel = new Model.ClsGy_CusLevel_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_CusLevel_View()
        {
            this.MvarReportTitle = "客户等级设置";
            this.MvarItemKey = "Gy_CusLevel";
            this.SQLName = "Select HItemID,HNumber 客户等级代码,HName 客户等级 from Gy_CusLevel where HStopflag=0 Order by HItemID ";
        }

        private static string SqlText(string sValue)
        {
            // Doubles single quotes so a code like a'b is sent as a''b inside its literal; null
            // stays null.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public void Dispose()
        {
            // Only suppresses finalization; nothing else is released.
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // For sItemID 3 the query reads Select * from Gy_CusLevel Where HItemID='3'; run
                // details are written to the shared static ClsPub.sExeReturnInfo.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(ds);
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
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // An empty result returns false and leaves omodel as it was.
                if (ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Starts from a fresh model so no value from an earlier lookup survives.
                omodel = new Model.ClsGy_CusLevel_Model();
                // Only row 0 is read; further rows matching the same HNumber are ignored.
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
