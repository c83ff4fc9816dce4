/*
 * Writes net-weight settings (净重设置) to the hx_changebill table named in MvarItemKey. Callers fill
 * the public oModel first. AddNew inserts its HInterID, HMaterID and HQty, and ModifyByID writes
 * the same three values over the row with the given HItemID. Each of these runs inside a
 * transaction that is rolled back and rethrown on error, while DeleteByHMaterID removes rows by
 * HInterID without a transaction.
 */
using System;
using Pub_Class;
using Model;
using DBUtility;
using System.Data.SqlClient;
using SQLHelper;

namespace DAL
{
    public class ClsGy_NetWeight_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_NetWeight_Model oModel = new ClsGy_NetWeight_Model();
        public string HOldNumber;

        public ClsGy_NetWeight_Ctl()
        {
            MvarItemKey = "hx_changebill";
            MvarReportTitle = "净重设置";
            oModel = new Model.ClsGy_NetWeight_Model();
        }

        /// <summary>
        /// 添加一条记录
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HQty goes into the hpieceqty column. Example: HInterID 10, HMaterID 25, HQty 3
                // gives Values(10,25,3).
                oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HMaterID,hpieceqty)  Values(" +
              oModel.HInterID.ToString() + "," + oModel.HMaterID.ToString() + "," + oModel.HQty.ToString() + ")", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// 修改一条记录
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Every row whose HItemID equals sItemID receives the three oModel values; HItemID
                // itself is not changed.
                oCn.RunProc("Update " + MvarItemKey + " set  HInterID=" + oModel.HInterID.ToString() + ",HMaterID=" + oModel.HMaterID.ToString()
                + ",hpieceqty= " + oModel.HQty.ToString()
                + " Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="sHInterID"></param>
        /// <returns></returns>
        public bool DeleteByHMaterID(long sHInterID)
        {
            try
            {
                // Matching is on HInterID, not on a material column, and every row with that value
                // is removed; the ID is quoted, e.g. HInterID='10'.
                oCn.RunProc("Delete from " + MvarItemKey + " where HInterID='" + sHInterID + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
