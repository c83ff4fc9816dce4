/*
 * Keeps the resources attached to one work center in Gy_WorkCenterSub, keyed by HCenterID.
 * DetailColl is the in-memory list. ShowBill fills it from the table, AddBill inserts every entry,
 * ModifyBill deletes the center's rows and re-inserts the list, and DeleteBill removes them.
 * Writes run in a transaction on the inherited oCn. On error the message goes to sReturn, the
 * transaction is rolled back and the exception is rethrown. None of the shown queries touch the
 * table named by MvarItemKey; omodel only receives the key in ShowBill.
 */
using System;
using System.Collections.Generic;
using Model;
using DBUtility;
using System.Data;
using Pub_Class;


namespace DAL
{
    public class ClsGy_WorkCenterSourceBill : ClsXt_BaseBill
    {

        //当前Mainclass类的对象
        public ClsSc_ProcProdMoveBillMain omodel = new ClsSc_ProcProdMoveBillMain();

        /// <summary>
        /// One entry per Gy_WorkCenterSub row. The inserts take HCenterID from each entry, not from
        /// the key argument, so entries must carry the center id they belong to.
        /// </summary>
        public List<ClsGy_WorkCenterSourceBillSub> DetailColl = new List<ClsGy_WorkCenterSourceBillSub>();


        public ClsGy_WorkCenterSourceBill()
        {
            MvarItemKeySub = "Gy_WorkCenterSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ProcProdMoveBillMain";
            MvarReportTitle = "工作中心下属资源";
            BillType = "0";
        }

        ~ClsGy_WorkCenterSourceBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Replaces the set rather than comparing it: all rows for lngBillKey are deleted, then
        /// DetailColl is inserted. An empty list therefore leaves the center with no resources.
        /// Entries whose HCenterID differs from lngBillKey are written under their own id.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("delete from  Gy_WorkCenterSub where HCenterID=" + lngBillKey.ToString());

                //从表
                foreach (ClsGy_WorkCenterSourceBillSub omodelentry in DetailColl)
                {
                    // HSNo goes into the HSno column, and HUnionFlag is stored as 1 or 0.
                    oCn.RunProc("Insert into Gy_WorkCenterSub  (HCenterID,HSourceID,HSno,HUnionFlag) values(" + omodelentry.HCenterID.ToString() + "," + omodelentry.HSourceID.ToString() + "," + omodelentry.HSNo.ToString() + "," + Convert.ToString(omodelentry.HUnionFlag == true ? 1 : 0) + ") ");
                }
                // Set before Commit, so if Commit throws, the catch replaces it with the error
                // message.
                sReturn = "修改成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Inserts without deleting first, so rows already stored for the same center remain beside
        /// the new ones. An empty list commits nothing and still returns true.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                oCn.BeginTran();

                //从表
                foreach (ClsGy_WorkCenterSourceBillSub omodelentry in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_WorkCenterSub  (HCenterID,HSourceID,HSno,HUnionFlag) values(" + omodelentry.HCenterID.ToString() + "," + omodelentry.HSourceID.ToString() + "," + omodelentry.HSNo.ToString() + "," + Convert.ToString(omodelentry.HUnionFlag == true ? 1 : 0) + ") ");
                }

                sReturn = "新增成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Reads outside any transaction. DetailColl is cleared before loading, so entries from an
        /// earlier call are dropped. A center with no rows yields an empty list and true.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                omodel.HInterID = lngBillKey;
                DataSet ds = oCn.RunProcReturn("Select * from Gy_WorkCenterSub Where HCenterID=" + lngBillKey.ToString(), "Gy_WorkCenterSub");
                DetailColl.Clear();
                for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                {
                    ClsGy_WorkCenterSourceBillSub omodelentry = new ClsGy_WorkCenterSourceBillSub();
                    omodelentry.HCenterID = ClsPub.isLong(ds.Tables[0].Rows[j]["HCenterID"]);
                    omodelentry.HSourceID = ClsPub.isLong(ds.Tables[0].Rows[j]["HSourceID"]);
                    omodelentry.HSNo = ClsPub.isLong(ds.Tables[0].Rows[j]["HSNo"]);
                    omodelentry.HUnionFlag = ClsPub.isBool(ds.Tables[0].Rows[j]["HUnionFlag"]);
                    
                    DetailColl.Add(omodelentry);
                }

                sReturn = "显示成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Removes only the Gy_WorkCenterSub rows of the center.
        /// </summary>
        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("delete from  Gy_WorkCenterSub where HCenterID=" + lngBillKey.ToString());

                sReturn = "删除成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }







        public bool GetNextProcessPlan(long HMainID, long HSubID, ref string sReturn)
        {
            return true;
        }





    }
}
