/*
 * Maintains rows of Gy_UserGroupRelation (用户班组权限表), each pairing a group ID with a user ID.
 * DetailColl is the shared buffer: ShowBill fills it from the rows of one HItemID, and AddNew and
 * ModifyByID write its entries back as inserts inside one transaction. CheckBill and AbandonCheck
 * set or clear the checker fields, BatchModifyBill sets HPrice, and LoadProcPrice reads it. These
 * report failure through sReturn or a zero result, while AddNew and ModifyByID roll back and
 * rethrow.
 */
using System;
using System.Collections.Generic;
using Pub_Class;
using System.Data;
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
   public class ClsGy_UserGroupRelation_Ctl: ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public List<ClsGy_UserGroupRelation_Model> DetailColl = new List<ClsGy_UserGroupRelation_Model>();
        public string HOldNumber;


        public ClsGy_UserGroupRelation_Ctl()
        {
            
                MvarItemKey = "Gy_UserGroupRelation";
                MvarReportTitle = "用户班组权限表";
           
        }

        /// <summary>
        /// Makes text usable inside a quoted SQL literal: null gives an empty string and each
        /// single quote is doubled, e.g. a'b becomes a''b.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 审核和弃审

        /// <summary>
        /// 弃审
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Clears both checker fields for the row; this runs without a transaction.
                oCn.RunProc(" Update Gy_UserGroupRelation set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }

        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Checking also sets HStopflag to 0 and records the current user name, escaped,
                // with the date from ClsPub.GetServerDate(-1).
                oCn.RunProc(" Update Gy_UserGroupRelation set HStopflag=0,HChecker='"
                    + SqlStr(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
                // The stored procedure runs only after the update succeeds. The two statements are
                // not in a transaction here, so a failing procedure leaves the update in place and
                // the method returns false with the error text.
                oCn.RunProc(" exec h_p_Gy_UserGroupRelationStopflag   " +lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }

        #endregion
        /// <summary>
        /// 添加一条记录
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
               
                    // One insert per entry. An empty DetailColl still begins, commits and returns
                    // true, and any failed insert rolls back all of them.
                    foreach (ClsGy_UserGroupRelation_Model oM in DetailColl)
                {
                       
                    // Only HGroupID and HUserID are written; the user ID is escaped through
                    // SqlStr.
                    oCn.RunProc("Insert into Gy_UserGroupRelation  (HGroupID,HUserID) values("+
                    oM.HGroupID.ToString() + ",'" + SqlStr(oM.HUserID) + "') ");
                }
               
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
        /// 修改记录
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                // An empty DetailColl returns false before anything is deleted, so existing rows
                // are kept.
                if (DetailColl.Count == 0) return false;
                oCn.BeginTran();
                // Existing rows for the ID are removed first, then each DetailColl entry is
                // inserted as a new row carrying only HGroupID and HUserID.
                base.DeleteByID(sItemID);
               
                    foreach (ClsGy_UserGroupRelation_Model oM in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_UserGroupRelation  (HGroupID,HUserID) values("+
                    oM.HGroupID.ToString() + ",'" + SqlStr(oM.HUserID) + "') ");
                }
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
        /// 显示单据(带出整张单据)
        /// </summary>    
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDS = new DataSet();
                oDS = oCn.RunProcReturn("Select * from Gy_UserGroupRelation Where HitemID=" + lngBillKey.ToString(), "Gy_UserGroupRelation");
                // Cleared before filling so no entries from an earlier bill remain; zero matching
                // rows leave it empty and still return true.
                DetailColl.Clear();
                for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                {
                    ClsGy_UserGroupRelation_Model omodelSub = new ClsGy_UserGroupRelation_Model();
                    omodelSub.HGroupID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HGroupID"]);
                    omodelSub.HUserID = ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HUserID"]);    
                    DetailColl.Add(omodelSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }

        /// <summary>
        /// 批量修改价格
        /// </summary>    
        public bool BatchModifyBill(long lngBillKey, double sPrice, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Sets one price on every row with this HItemID; the double is written in its
                // default ToString form. Failure rolls back and returns false with the message.
                oCn.RunProc(" Update Gy_UserGroupRelation set HPrice=" + sPrice.ToString() + "  Where HItemID=" + lngBillKey.ToString());
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                return false;
            }
        }

    /// <summary>
        /// 获取加工工序价格
        /// </summary>
        /// <param name="sMaterID"></param>
        /// <param name="sProcID"></param>
        /// <returns></returns>
        public double LoadProcPrice(long sMaterID, long sProcID)
        {
            double HAuxPrice = 0;
            try
            {
                DataSet oDS = new DataSet();
                // Only rows that are not stopped, are checked (HChecker not empty) and have
                // HEndDate today or later are taken; convert style 120 cut to 10 characters gives
                // today as yyyy-mm-dd.
                oDS = oCn.RunProcReturn("Select * from Gy_UserGroupRelation Where HStopflag=0 and HEndDate>=convert(varchar(10),Getdate(),120)  and HChecker<>''  and HMaterID=" + sMaterID.ToString()
                    + " and HProcID=" + sProcID.ToString(), "Gy_UserGroupRelation");
                if (oDS == null)
                {
                    return 0;
                }
                // With no Order by and several matches, the price of whichever row comes last
                // wins, e.g. prices 1.5 then 2.0 return 2.0; no rows return 0.
                for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                {
                    HAuxPrice = ClsPub.isDoule(oDS.Tables[0].Rows[i]["HPrice"]);

                }
                return HAuxPrice;
            }
            catch (Exception)
            {
                // Any error yields 0, which the caller cannot tell apart from a real zero price.
                return 0;
            }
        }
    }
}
