/*
 * Reads stock-in-type records from table Gy_StockInStyle into omodel. GetInfoByID and
 * GetInfoByNumber each run one query on oCn and return false if no row matches. Otherwise they
 * pass the DataSet to GetInfo, which copies the first row into a new model. The constructor also
 * sets the list query and the view name used for web listings.
 */
using System;
using System.Data;
using Model;
using DBUtility;
using Pub_Class;
using SQLHelper;

namespace DAL 
{
    #region 入库类型设置
    /// <summary>
    /// 类    用：入库类型设置
    /// </summary>
   public class ClsGy_StockInStyle_View:DBUtility.ClsGy_Base_View
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsGy_StockInStyle_View() //构造函数
        {
            // View name used when stock-in types are listed for the web.
            ViewNameForWeb = "h_v_Gy_StockInStyle_ForWeb";
            MvarReportTitle = "入库类型设置";  //查询窗体标题
            MvarItemKey = "Gy_StockInStyle";    //对应数据表名
            // Lists only active stock-in types, ordered by ID, with the code and name columns
            // given display aliases.
            SQLName = "Select HItemID,HNumber 入库类型代码,HName 入库类型 from Gy_StockInStyle where HStopflag=0 Order by HItemID ";  //SQL语句
        }
        #endregion

        #region 资源释放
        /// <summary>
        /// Only suppresses finalization; oCn is not closed here.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        #endregion

        #region 属性
        /// <summary>
        /// 属性
        /// </summary>
        public Model.ClsGy_StockInStyle_Model omodel = new Model.ClsGy_StockInStyle_Model();
        #endregion

        #region 声明
        private ClsCN oCn = new ClsCN();
        #endregion

        /// <summary>
        /// Doubles single quotes so a code stays inside its quoted literal; null stays null and is
        /// concatenated as an empty literal.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #region GetInfoByID(根据入库类型内码)
        /// <summary>
        /// 根据入库类型内码
        /// </summary>
        /// <param name="sItemID">入库类型内码</param>
        /// <returns>布尔:是否执行成功</returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The ID is quoted as text; with no match the method returns false and leaves
                // omodel unchanged.
                System.Data.DataSet Ds = oCn.RunProcReturn(@"Select * from "
                     + MvarItemKey + " Where HItemID='"
                     + sItemID + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion

        #region 根据入库类型代码
        /// <summary>
        /// 根据入库类型代码
        /// </summary>
        /// <param name="sNumber">入库类型代码</param>
        /// <returns>布尔:是否执行成功</returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Matches the code exactly and ignores HStopflag, so stopped types are found too.
                System.Data.DataSet DS = oCn.RunProcReturn(@"Select * from "
                    + MvarItemKey + " Where HNumber='"
                    + SqlText(sNumber) + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion

        #region GetInfo
        /// <summary>
        /// 获取信息
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model per call means no field keeps a value from a previous lookup.
                omodel = new ClsGy_StockInStyle_Model();
                // Each column goes through a ClsPub helper rather than a direct cast, and only the
                // ten base columns are read.
                omodel .HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel .HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel .HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel .HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel .HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel .HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel .HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel .HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion
    }
    #endregion
}
