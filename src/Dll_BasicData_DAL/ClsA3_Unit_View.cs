/*
 * Looks up one measurement unit in the h_v_A3_Unit view by HItemID or by HNumber and copies the
 * first matching row into omodel through GetInfo. Both lookups return false when nothing matches
 * and leave omodel untouched. SQLName lists the units whose HStopflag is 0, ordered by code.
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
    /// 单据界面数据初始化 ClsA3_Unit_View
    /// </summary>
    public class ClsA3_Unit_View:ClsGy_Base_View
    {

        public Model.ClsA3_Unit_Model omodel = new Model.ClsA3_Unit_Model();
        /// <summary>
        /// The connection object used by both lookups.
        /// </summary>
        ClsCN oCn = new ClsCN();

        #region 方法
        /// <summary>
        /// 初始化基础数据档案
        /// </summary>
        public ClsA3_Unit_View()
        {
            MvarReportTitle = "计量单位设置";
            MvarItemKey = "h_v_A3_Unit";
            SQLName = @"Select HItemID,HNumber 单位代码,HName 单位 from h_v_A3_Unit where HStopflag=0 Order by HNumber ";
        }

        /// <summary>
        /// Only suppresses finalization; the connection is not released here.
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
                // The numeric ID is wrapped in quotes, so an ID of 12 produces Where HItemID='12'.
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

                // A null code searches for the empty string, and single quotes are doubled so that
                // a code such as A'1 is matched literally.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'",MvarItemKey, ref ClsPub.sExeReturnInfo);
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
                // A new model is created on each call, so no field from an earlier lookup
                // survives.
                omodel = new Model.ClsA3_Unit_Model();
                // Convert.ToInt64 throws on a DBNull key, unlike the ClsPub helper used for
                // HStopflag. Any error here is rethrown to the caller.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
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
