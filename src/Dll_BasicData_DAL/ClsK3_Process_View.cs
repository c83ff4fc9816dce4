/*
 * Fetches one process record from the h_v_K3_Process view by HItemID or HNumber and copies the
 * first matching row into omodel via GetInfo, which also reads the bar code. Both lookups return
 * false when the query finds nothing and rethrow any exception. SQLName lists processes with
 * HStopflag 0, ordered by code.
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
    /// 单据界面数据初始化 ClsK3_Process_View
    /// </summary>
    public class ClsK3_Process_View:ClsGy_Base_View
    {

        public Model.ClsK3_Process_Model omodel = new Model.ClsK3_Process_Model();
        /// <summary>
        /// The connection used by both lookups.
        /// </summary>
        ClsCN oCn = new ClsCN();

        #region 方法

        /// <summary>
        /// 初始化基础数据档案
        /// </summary>
        public ClsK3_Process_View()
        {
            MvarReportTitle = "工序设置";
            MvarItemKey = "h_v_K3_Process";
            SQLName = @"Select HItemID,HNumber 工序代码,HName 工序 from h_v_K3_Process where HStopflag=0 Order by HNumber ";
        }

        /// <summary>
        /// Only suppresses finalization; the connection stays as it is.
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
                // The ID is placed inside quotes; for example, 30 gives Where HItemID='30'.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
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

                // Null becomes an empty code, and single quotes are doubled before the code is
                // placed in the literal.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // An empty result returns false without calling GetInfo, so omodel keeps the last
                // loaded process.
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
                // A new model on each call keeps values from an earlier process out of this one.
                omodel = new ClsK3_Process_Model();
                // Convert.ToInt64 throws for a DBNull ID. The text columns use ToString and Trim,
                // which turn DBNull into an empty string.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // HBarCode must exist as a column in the view; otherwise the DataRow indexer
                // throws and the error is rethrown.
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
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
