/*
 * Loads one Gy_ProcMul row into the public omodel, found by HItemID, HNumber or HName. All three
 * lookups query the table named in MvarItemKey through oCn and return false when no row comes
 * back. Otherwise they pass the DataSet to GetInfo, which builds a new model from row 0. GetInfo
 * converts cells with Convert.ToInt64 and direct casts, so a null cell in a numeric or flag column
 * throws.
 */
using System;
using System.Data;

using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsGy_ProcMul_View:ClsGy_Base_View
    {
        /// <summary>
        /// 数据实例
        /// </summary>
        public ClsGy_ProcMul_Model omodel = new ClsGy_ProcMul_Model();
        /// <summary>
        /// Query helper shared by the three lookups; each call passes the static
        /// ClsPub.sExeReturnInfo by reference.
        /// </summary>
        SQLHelper.ClsCN oCn = new ClsCN();
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsGy_ProcMul_View() 
        {
            this.MvarReportTitle="工段设置";
            // Table name used in every lookup and passed to RunProcReturn as the result table
            // name.
            this.MvarItemKey="Gy_ProcMul";
            // Only rows with HStopflag=0, in HItemID order, with captions for the code and name
            // columns.
            this.SQLName = "Select HItemID,HNumber 工段代码,HName 工段 from Gy_ProcMul where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string sValue)
        {
            // Doubles each single quote, e.g. a'b becomes a''b; null becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        #region 销毁函数
        /// <summary>
        /// 销毁函数
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion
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
                // The ID is written as a quoted value, e.g. 15 gives Where HItemID='15'.
                DataSet Ds = this.oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HItemID='" + sItemID + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                // No row means false, and omodel stays as it was.
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                return this.GetInfo(Ds);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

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
                // The code is escaped before quoting, so it is matched literally.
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

        #region 通过名称,获取某条记录的所有数据
        /// <summary>
        /// 通过名称,获取某条记录的所有数据
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByName(string sNumber)
        {
            try
            {
                // sNumber here carries the name, matched exactly against HName after its quotes
                // are escaped.
                DataSet Ds = this.oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HName='" + EscapeSql(sNumber) + "'",
                    this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                // If several rows share the name, only row 0 is loaded.
                return this.GetInfo(Ds);

            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion


        #endregion
        #region 从一个DataSet获取数据
        /// <summary>
        /// 从一个DataSet获取数据
        /// </summary>
        /// <param name="DS"></param>
        /// <returns>bool</returns>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // A new model is created, so values from an earlier record are never kept.
                this.omodel=new ClsGy_ProcMul_Model();
                // Convert.ToInt64 throws on a DBNull cell, so HItemID, HParentID, HLevel and
                // HDeptID must hold values.
                this.omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                // ToString on a DBNull cell yields an empty string, and Trim strips padding, e.g.
                // 'A01  ' becomes 'A01'.
                this.omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                this.omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                this.omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                this.omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                this.omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                this.omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                // A direct cast needs the cell to hold a bool; DBNull or another type throws
                // InvalidCastException, as does HStopflag below.
                this.omodel.HEndFlag = (bool)DS.Tables[0].Rows[0]["HEndFlag"];
                this.omodel.HStopflag = (bool)DS.Tables[0].Rows[0]["HStopflag"];
                this.omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // HProcType_N and HDeptID are the columns specific to this table.
                this.omodel.HProcType_N = DS.Tables[0].Rows[0]["HProcType_N"].ToString().Trim();
                this.omodel.HDeptID = Convert.ToInt64(DS.Tables[0].Rows[0]["HDeptID"]);
                return true;
            }
            catch (Exception exp)
            {
                // Any conversion or missing-column error is passed on to the caller.
                throw exp;
            }
        }
        #endregion
    }
}
