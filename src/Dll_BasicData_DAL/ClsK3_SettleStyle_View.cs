/*
 * Reads one settlement-style extension record from h_v_K3_SettleStyle by HItemID or HNumber.
 * GetInfo copies five columns from the first row into a new omodel. A missing row gives false, and
 * errors are rethrown. SQLName lists non-stopped entries ordered by code.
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
    /// 单据界面数据初始化 ClsK3_SettleStyle_View
    /// </summary>
    public class ClsK3_SettleStyle_View:ClsGy_Base_View
    {

        public Model.ClsK3_SettleStyle_Model omodel = new Model.ClsK3_SettleStyle_Model();
        /// <summary>
        /// The connection used by both lookups.
        /// </summary>
        ClsCN oCn = new ClsCN();

        #region 方法
        /// <summary>
        /// 初始化基础数据档案
        /// </summary>
        public ClsK3_SettleStyle_View()
        {
            MvarReportTitle = "K3结算方式扩展设置";
            MvarItemKey = "h_v_K3_SettleStyle";
            SQLName = @"Select HItemID,HNumber K3结算方式扩展代码,HName K3结算方式扩展 from h_v_K3_SettleStyle where HStopflag=0 Order by HNumber ";
        }

        /// <summary>
        /// Only suppresses finalization; nothing is closed.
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
                // The long ID is quoted in the query; for example, 4 becomes HItemID='4'.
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

                // Null becomes an empty code, and each single quote is doubled so the code stays
                // inside the literal.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey +  " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'",MvarItemKey, ref ClsPub.sExeReturnInfo);
                // No match returns false and leaves omodel as it was.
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
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // Replaced on each call and filled from row 0 only.
                omodel = new Model.ClsK3_SettleStyle_Model();
                // All five columns go through ClsPub converters, including the ID, unlike the
                // Convert.ToInt64 used by some sibling views.
                omodel.HItemID = ClsPub.isLong(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HName"]);
                omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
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
