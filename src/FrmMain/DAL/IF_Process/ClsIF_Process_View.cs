/*
 * Reads process (工序) records from the view h_v_IF_Process into a ClsGy_Process_Model. The
 * constructor sets the view as MvarItemKey and splits the list query into SQLName, which keeps
 * only HStopflag=0 rows, and SQLOrder. GetInfoByID and GetInfoByNumber query the view on the
 * class's own ClsCN connection without a status filter, return false when nothing matches, and
 * otherwise call GetInfo. GetInfo fills only the ID, code and name of a fresh omodel from the
 * first row.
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
    /// 工序的基本信息
    /// </summary>
    public class ClsIF_Process_View : ClsGy_Base_View
    {
        /// <summary>
        /// Replaced on each GetInfo call; fields GetInfo does not set keep the model's defaults.
        /// </summary>
        public ClsGy_Process_Model omodel = new ClsGy_Process_Model();

        ClsCN oCn;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsIF_Process_View()
        {
            MvarReportTitle = "工序设置";
            MvarItemKey = "h_v_IF_Process";
            // The order clause is kept in SQLOrder rather than in SQLName.
            SQLName = "Select HItemID,HNumber 工序代码,HName 工序 from h_v_IF_Process where HStopflag=0   ";
            SQLOrder = " Order by HItemID  ";
            oCn = new ClsCN();

        }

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
                // No HStopflag filter, so a stopped process is still found by ID.
                DataSet MyDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (MyDs.Tables[0].Rows.Count == 0) return false;

                return GetInfo(MyDs);
            }
            catch (Exception e)
            {
                throw e;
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
                // The code is escaped by SqlStr, and the first returned row wins when several rows
                // match.
                DataSet MyDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (MyDs.Tables[0].Rows.Count == 0) return false;

                return GetInfo(MyDs);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 获得数据集的基本信息
        /// </summary>
        /// <param name="DS"></param>
        /// <returns></returns>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsGy_Process_Model();
                // Convert.ToInt64 throws on a DBNull ID, and the catch rethrows that exception to
                // the caller.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                // ToString turns DBNull into an empty string, and Trim strips padding, so a code
                // stored as "10 " becomes "10".
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion

    }
}
