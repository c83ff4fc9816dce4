/*
 * Reads marketing-type records from Gy_SellType into a ClsGy_SellType_Model. The constructor sets
 * the table key and a list query that shows only rows with HStopflag=0. GetInfoByID and
 * GetInfoByNumber query the table on the class's own ClsCN connection without that filter, return
 * false when no row matches, and otherwise call GetInfo, which copies the first row into a new
 * omodel. Callers read the result from omodel after a true return.
 */
using System;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;
namespace DAL
{
    /// <summary>
    /// 营销类型基本信息
    /// </summary>
    public class ClsGy_SellType_View : ClsGy_Base_View
    {
        #region 定义

        /// <summary>
        /// Replaced by a new object on each GetInfo call. A reference held from before keeps the
        /// previous record's values.
        /// </summary>
        public ClsGy_SellType_Model omodel = new ClsGy_SellType_Model();
        private ClsCN oCn =new ClsCN();

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsGy_SellType_View()
		{
            MvarReportTitle="营销类型设置";
            MvarItemKey = "Gy_SellType";
            // The aliases 营销类型代码 and 营销类型 become the result's column names, and rows with
            // HStopflag other than 0 are left out of the list.
            SQLName = "Select HItemID,HNumber 营销类型代码,HName 营销类型 " +
                      "from Gy_SellType where HStopflag=0 Order by HItemID ";
		}
        #endregion

        #region 析构函数
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        #endregion

        #region 方法
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 通过ID获得基本信息
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // Unlike the list query, this has no HStopflag filter, so a stopped type is still
                // found by ID. A caller that cares about status must check omodel.HStopflag.
                DataSet MyDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (MyDs.Tables[0].Rows.Count == 0) return false;

                return GetInfo(MyDs);
            }
            catch (Exception ad)
            {
                throw ad;
            }
        }

        /// <summary>
        /// 通过Number获得基本信息
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // The number is escaped by SqlStr. If several rows share the number, GetInfo uses
                // the first row returned.
                DataSet MyDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                
                if (MyDs.Tables[0].Rows.Count == 0) return false;

                return GetInfo(MyDs);
            }
            catch (Exception ad)
            {
                throw ad;
            }
        }

        /// <summary>
        /// 获得数据集的基本信息
        /// </summary>
        /// <param name="Ds"></param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is built before any field is copied, so no field survives from an
                // earlier lookup.
                omodel = new ClsGy_SellType_Model();
                // Each field comes from the first row through a ClsPub converter. A column missing
                // from the DataSet makes the indexer throw, and that exception is rethrown.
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
            catch (Exception ae)
            {
                throw ae;
            }
        }
        #endregion

    }
}
