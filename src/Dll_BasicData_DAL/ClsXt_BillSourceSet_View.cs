/*
 * Loads one source-bill setting from the Xt_BillSourceSet table by HItemID or HNumber into omodel.
 * Besides code, name and tree fields, a row stores a view name, a report title, a condition, an
 * order clause and a key column. By name, these five match the settings Cls_S_K3_MoveStockBill
 * assigns in its constructor. Lookups return false on no match and rethrow errors, and SQLName
 * lists non-stopped entries by HItemID.
 */
using System;
using System.Data;
using System.Windows.Forms;

using DBUtility;
using SQLHelper;
using Pub_Class;
using Model;


namespace DAL
{
    /// <summary>
    /// 单据界面数据初始化 ClsXt_BillSourceSet_View
    /// </summary>
    public class ClsXt_BillSourceSet_View:ClsGy_Base_View
    {

        public Model.ClsXt_BillSourceSet_Model omodel = new Model.ClsXt_BillSourceSet_Model();
        /// <summary>
        /// The connection used by both lookup methods.
        /// </summary>
        ClsCN oCn = new ClsCN();


        #region 方法

        /// <summary>
        /// 初始化基础数据档案
        /// </summary>
        public ClsXt_BillSourceSet_View()
        {
            MvarReportTitle = "源单设置";
            MvarItemKey = "Xt_BillSourceSet";
            SQLName = @"Select HItemID,HNumber 源单代码,HName 源单 from Xt_BillSourceSet where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Only tells the runtime to skip finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 按ID读取数据
        /// </summary>
        /// <param name="sItemID">项目编码</param>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is quoted in the SQL; for example, 15 gives HItemID='15'.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'",MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;

                return GetInfo(DS);
            }
            catch (System.Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// 按编码读书数据
        /// </summary>
        /// <param name="sNumber">编码</param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {

                // A null code becomes empty, and doubled single quotes keep a code such as X'2
                // inside the literal.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey +  " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'",MvarItemKey, ref ClsPub.sExeReturnInfo);
                // An empty result returns false before GetInfo, so omodel still holds the previous
                // setting.
                if (DS.Tables[0].Rows.Count == 0) return false;

                return GetInfo(DS);
            }
            catch (System.Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// 赋数据值
        /// </summary>
        /// <param name="DS">数据集</param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model each call, filled from the first row only.
                omodel = new ClsXt_BillSourceSet_Model();
                // Every column is read through a ClsPub converter: IDs and level as long, flags as
                // bool, the rest as strings.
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
                // HRedBlueFlag is read as a bool through ClsPub.isBool, like HEndFlag and
                // HStopflag.
                omodel.HRedBlueFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HRedBlueFlag"]);
                omodel.HSourceBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillType"]);
                omodel.HSourceBillTypeName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillTypeName"]);
                // HViewName through HKeyCol are copied as plain strings; nothing here checks that
                // the view exists or that the condition and order text form valid SQL.
                omodel.HViewName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HViewName"]);
                omodel.HReportTitle = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HReportTitle"]);
                omodel.HCondtion = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCondtion"]);
                omodel.HOrderSql = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HOrderSql"]);
                omodel.HKeyCol = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HKeyCol"]);
                return true;
            }
            catch (System.Exception err)
            {
                throw err;
            }
        }


        #endregion
    }
}
