/*
 * Writes and reads monthly accounting rows in Gy_ClassTimePrjSub. GetAvgMoney runs
 * h_p_Pay_GetAvgMoney for a year, period and group and copies total money, total work time and
 * rate into the shared oModel, the same fields AddNew then inserts. AddNew runs in a transaction
 * and rethrows failures. HavSameNumber, DeleteByID and GetAvgMoney instead catch every exception
 * and return false.
 */
using System;
using System.Linq;
using SQLHelper;
using DBUtility;
using System.Data;
using Pub_Class;


namespace DAL
{
    public class ClsGy_ClassTimePrjSub_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_ClassTimePrjSub_Model oModel = new Model.ClsGy_ClassTimePrjSub_Model();
        public string HOldNumber;//修改前的编码

        public ClsGy_ClassTimePrjSub_Ctl()
        {
            MvarItemKey = "Gy_ClassTimePrjSub";
            MvarReportTitle = "月度核算记录";
            oModel = new Model.ClsGy_ClassTimePrjSub_Model();
        }

        //转义SQL字符串中的单引号
        private static string SqlStr(object oValue)
        {
            return Convert.ToString(oValue).Replace("'", "''");
        }

        /// <summary>
        /// 新增数据
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                // HMakeDate comes from ClsPub.GetServerDate at insert time, not from the model;
                // every numeric field goes in unquoted.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HMaker,HMakeDate,HSumWorkTimes,HRate,HSumMoney,HYear,HPeriod,HOldRate)  Values("
                    + oModel.HInterID + ",'" + SqlStr(oModel.HMaker) + "','" + ClsPub.GetServerDate(-1) + "',"
                    + oModel.HSumWorkTimes.ToString() + "," + oModel.HRate + "," + oModel.HSumMoney.ToString() + ","
                    + oModel.HYear.ToString() + "," + oModel.HPeriod.ToString() + "," + oModel.HOldRate.ToString() + ")", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 判断编号为sNumber的信息是否存在
        /// </summary>
        /// <param name="sItemID">记录的ID</param>
        /// <param name="sNumber">记录的编码</param>
        /// <returns></returns>
        public bool HavSameNumber(long sItemID, string sNumber)
        {
            DataSet ds;
            try
            {
                // Matches on HMaker rather than a number column and skips the row whose HEntryID
                // equals sItemID; any row found gives true.
                ds = oCn.RunProcReturn("Select HEntryID from Gy_ClassTimePrjSub Where HEntryID<>'" + sItemID + "' and HMaker='" + SqlStr(sNumber) + "'", "Gy_ClassTimePrjSub");
                //如果没有找到数据
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // A failed query is reported as false, the same result as finding no match.
                return false;
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sItemID">数据的唯一序号</param>
        /// <returns></returns>
        public bool DeleteByID(long sItemID)
        {
            try
            {
                // Runs outside any transaction; a failure is swallowed and shows only as the false
                // result.
                oCn.RunProc("Delete from Gy_ClassTimePrjSub where HEntryID='" + sItemID + "'");
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        //绩效核算
        public bool GetAvgMoney(long HYear, long HPeriod, long HGroupID)
        {
            DataSet ds;
            try
            {
                // The procedure takes year, period and group ID in that order.
                ds = oCn.RunProcReturn("exec h_p_Pay_GetAvgMoney " + HYear.ToString() + "," + HPeriod.ToString() + "," + HGroupID.ToString(), "gy_czygl");
              
                if (ds.Tables[0].Rows.Count == 0 || ds == null)
                {
                    return false;
                }
                else
                {
                    // Only the first returned row is read; these three values overwrite oModel, so
                    // a later AddNew inserts them.
                    oModel.HSumMoney = ClsPub.isDoule(ds.Tables[0].Rows[0]["HSumMoney"]);
                    oModel.HSumWorkTimes = ClsPub.isDoule(ds.Tables[0].Rows[0]["HSumWorkTimes"]);
                    oModel.HRate = ClsPub.isDoule(ds.Tables[0].Rows[0]["HRate"]);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // After a failure oModel may still hold earlier values or be only partly updated.
                return false;
            }
        }
    }
}
