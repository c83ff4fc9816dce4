/*
 * Loads one Gy_ProcPriceRelaGroup row into the public omodel, found by HItemID or by HNumber. Each
 * lookup runs a Select * on the table named in MvarItemKey through oCn. It returns false on an
 * empty result, and otherwise hands the DataSet to GetInfo, which builds a new model from row 0.
 * SQLName is a list query of rows with HStopflag=0 with captioned code and name columns.
 */
using System;
using System.Data;

using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsGy_ProcPriceRelaGroup_View:ClsGy_Base_View
    {
        /// <summary>
        /// 数据实例
        /// </summary>
        public ClsGy_ProcPriceRelaGroup_Model omodel = new ClsGy_ProcPriceRelaGroup_Model();
        /// <summary>
        /// Query helper for this instance; calls pass the static ClsPub.sExeReturnInfo by
        /// reference.
        /// </summary>
        SQLHelper.ClsCN oCn = new ClsCN();
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsGy_ProcPriceRelaGroup_View() 
        {
            this.MvarReportTitle="定额归集组设置";
            // Table name for every query here and the result table name given to RunProcReturn.
            this.MvarItemKey="Gy_ProcPriceRelaGroup";
            // Lists rows with HStopflag=0 only, ordered by HItemID.
            this.SQLName = "Select HItemID,HNumber 定额归集组代码,HName 定额归集组 from Gy_ProcPriceRelaGroup where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string sValue)
        {
            // Doubles single quotes for a quoted literal, e.g. a'b becomes a''b; null becomes an
            // empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        /// <summary>
        /// 销毁函数
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #region 通过记录ID,获取某条记录的所有数据
        /// <summary>
        /// 通过记录ID,获取某条记录的所有数据
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is placed between quotes, e.g. 3 gives Where HItemID='3'.
                DataSet Ds = this.oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HItemID='" + sItemID + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                // With no match the method returns false and omodel is left unchanged.
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                // GetInfo copies only the first row.
                return this.GetInfo(Ds);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion
        #region 通过编码,获取某条记录的所有数据
        /// <summary>
        /// 通过编码,获取某条记录的所有数据
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Escaping the code keeps a quote in it part of the value.
                DataSet Ds = this.oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HNumber='" + EscapeSql(sNumber) + "'", 
                    this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                return this.GetInfo(Ds);

            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion
        #region 从一个DataSet获取数据
        /// <summary>
        /// 从一个DataSet获取数据
        /// </summary>
        /// <param name="Ds"></param>
        /// <returns>bool</returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model is made so no field from a previous record survives.
                this.omodel=new ClsGy_ProcPriceRelaGroup_Model();
                this.omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                this.omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                this.omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                this.omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                this.omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                this.omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                this.omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                this.omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                this.omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                this.omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);

                // True is returned once all ten shared columns are copied; a missing column throws
                // instead.
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion
    }
}
