/*
 * Loads one row of the Gy_AreaUser table into the public omodel field, found either by HItemID or
 * by HNumber. The constructor sets the table key used by every query, the report title, and
 * SQLName, a listing query over rows with HStopflag=0 ordered by HItemID. Both lookups run Select
 * * through oCn and return false when nothing matches. Otherwise they pass the DataSet to GetInfo,
 * which replaces omodel with a new model filled from the first row, so callers read omodel only
 * after a lookup returns true.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;

namespace DAL
{
	/// <summary>
	/// 小区设置类
	/// 代码规则:主营类，如学校对象，代码为“01”；对学校对象再细分，如大学、小学，相应编制代码为“0101”，“0102”
	/// 开发要求：代码编号、层次、末级标志、停用标志是系统参数控制的，不要出现在录入界面。
	/// </summary>
    public class ClsGy_AreaUser_View:ClsGy_Base_View
    {
        /// <summary>
        /// Replaced by a new object on each successful GetInfo, so a reference taken earlier keeps
        /// the old values.
        /// </summary>
        public Model.ClsGy_AreaUser_Model omodel = new Model.ClsGy_AreaUser_Model();
        private SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();
         public ClsGy_AreaUser_View()
        {
            this.MvarReportTitle="小区设置";
            this.MvarItemKey="Gy_AreaUser";
            this.SQLName="Select HItemID,HNumber 小区代码,HName 小区 from Gy_AreaUser where HStopflag=0 Order by HItemID ";
        }

        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal, e.g. a'b
            // becomes a''b; null is returned as null.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // For sItemID 42 the query is Select * from Gy_AreaUser Where HItemID='42'; run
                // details go to the shared static ClsPub.sExeReturnInfo.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // An empty first table means no match, and omodel keeps what it held before.
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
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
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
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
                omodel = new Model.ClsGy_AreaUser_Model();
                // Only row 0 is read; if HNumber matched several rows, the others are ignored.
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
                omodel.HAddress = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddress"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

	}
}
