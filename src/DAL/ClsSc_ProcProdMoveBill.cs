/*
 * Loads a move bill, with its header from Sc_ProcProdMoveBillMain and its lines from
 * Sc_ProcProdMoveBillSub, into omodel and DetailColl. It also prepares the inbound side of a move
 * from process plan data. ShowBill fills the header, then clears DetailColl and adds one line
 * object per detail row. GetNextProcessPlan finds the plan entry that follows a given one, sets
 * omodel.HInProcID, and replaces DetailColl with a single inbound line. Both methods write to the
 * same omodel and DetailColl, so each overwrites what the other loaded.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Model;
using SQLHelper;
using System.Data;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 在制品转移单
    /// </summary>
    public class ClsSc_ProcProdMoveBill : ClsXt_BaseBill
    {
        /// <summary>
        /// ShowBill fills this header model; GetNextProcessPlan sets only its HInProcID.
        /// </summary>
        public ClsSc_ProcProdMoveBillMain omodel = new Model.ClsSc_ProcProdMoveBillMain();
        /// <summary>
        /// Both loaders clear this list before adding to it, so it never mixes lines from two
        /// loads.
        /// </summary>
        public List<ClsSc_ProcProdMoveBillSub> DetailColl = new List<ClsSc_ProcProdMoveBillSub>();
        public ClsSc_ProcProdMoveBill()
        {
            // Only one detail table is used; the other sub-table names stay empty.
            MvarItemKeySub = "Sc_ProcProdMoveBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "Sc_ProcProdMoveBillMain";//表名
            MvarReportTitle = "在制品转移单";//标题
            BillType = "3771";//单据类型
        }
        /// <summary>
        /// The finalizer does nothing except drop the reference to DetailColl.
        /// </summary>
        ~ClsSc_ProcProdMoveBill()
        {
            DetailColl = null;
        }

 
        /// <summary>
        /// 显示在制品转移单
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long and is joined into the SQL unquoted; only the first returned
                // row is read.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_ProcProdMoveBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcProdMoveBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Header fields are assigned onto the existing omodel rather than onto a new
                // instance.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillNo"]);
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRemark"]);
				omodel.HOutProcID=ClsPub.isLong(ds.Tables[0].Rows[0]["HOutProcID"]);
				omodel.HInProcID=ClsPub.isLong(ds.Tables[0].Rows[0]["HInProcID"]);
				// The back, check, make, update, close and delete dates are kept as strings
				// through isStrNull, while HDate above is converted with isDate.
				omodel.HBacker=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBacker"]);
				omodel.HBackDate=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBackDate"]);
				omodel.HChecker=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HChecker"]);
				omodel.HCheckDate=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCheckDate"]);
				omodel.HMaker=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaker"]);
				omodel.HMakeDate=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMakeDate"]);
				omodel.HUpDater=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUpDater"]);
				omodel.HUpDateDate=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUpDateDate"]);
				omodel.HCloseMan=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCloseMan"]);
				omodel.HCloseDate=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCloseDate"]);
				omodel.HCloseType=ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
				omodel.HDeleteMan=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeleteMan"]);
				omodel.HDeleteDate=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeleteDate"]);

                // Detail rows are fetched with the same HInterID; if there are none, DetailColl
                // ends up empty and ShowBill still returns true.
                DataSet dsMaterial = oCn.RunProcReturn("Select * from Sc_ProcProdMoveBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_ProcProdMoveBillSub");
                // The list is cleared first, so calling ShowBill again replaces the lines instead
                // of appending to them.
                DetailColl.Clear();
                for (int i = 0; i < dsMaterial.Tables[0].Rows.Count; i++)
                {
                    // One new object is created per row; HQty, HRelationQty and HRelationMoney are
                    // read with isDoule and the IDs with isLong.
                    ClsSc_ProcProdMoveBillSub sub = new ClsSc_ProcProdMoveBillSub();
                    sub.HInterID = ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HInterID"]);
					sub.HEntryID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HEntryID"]);
					sub.HOutProcPlanBillNo=ClsPub.isStrNull(dsMaterial.Tables[0].Rows[i]["HOutProcPlanBillNo"]);
					sub.HOutProcPlanInterID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HOutProcPlanInterID"]);
					sub.HOutProcPlanEntryID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HOutProcPlanEntryID"]);
					sub.HInProcPlanBillNo=ClsPub.isStrNull(dsMaterial.Tables[0].Rows[i]["HInProcPlanBillNo"]);
					sub.HInProcPlanInterID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HInProcPlanInterID"]);
					sub.HInProcPlanEntryID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HInProcPlanEntryID"]);
					sub.HMaterID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HMaterID"]);
					sub.HUnitID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HUnitID"]);
					sub.HBatchNo=ClsPub.isStrNull(dsMaterial.Tables[0].Rows[i]["HBatchNo"]);
					sub.HOutCenterID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HOutCenterID"]);
					sub.HInCenterID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HInCenterID"]);
					sub.HOutSourceID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HOutSourceID"]);
					sub.HInSourceID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HInSourceID"]);
					sub.HOutEmpID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HOutEmpID"]);
					sub.HInEmpID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HInEmpID"]);
					sub.HQty=ClsPub.isDoule(dsMaterial.Tables[0].Rows[i]["HQty"]);
					sub.HMoveType=ClsPub.isStrNull(dsMaterial.Tables[0].Rows[i]["HMoveType"]);
					sub.HSeOrderInterID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HSeOrderInterID"]);
					sub.HSeOrderEntryID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HSeOrderEntryID"]);
					sub.HSeOrderBillNo=ClsPub.isStrNull(dsMaterial.Tables[0].Rows[i]["HSeOrderBillNo"]);
					sub.HICMOBillNo=ClsPub.isStrNull(dsMaterial.Tables[0].Rows[i]["HICMOBillNo"]);
					sub.HICMOInterID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HICMOInterID"]);
					sub.HCloseMan=ClsPub.isStrNull(dsMaterial.Tables[0].Rows[i]["HCloseMan"]);
					// The line close date is converted with isDate, unlike the header close date,
					// which stays text.
					sub.HEntryCloseDate=ClsPub.isDate(dsMaterial.Tables[0].Rows[i]["HEntryCloseDate"]);
					sub.HCloseType=ClsPub.isBool(dsMaterial.Tables[0].Rows[i]["HCloseType"]);
					sub.HRemark=ClsPub.isStrNull(dsMaterial.Tables[0].Rows[i]["HRemark"]);
					sub.HSourceInterID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HSourceInterID"]);
					sub.HSourceEntryID=ClsPub.isLong(dsMaterial.Tables[0].Rows[i]["HSourceEntryID"]);
					sub.HSourceBillNo=ClsPub.isStrNull(dsMaterial.Tables[0].Rows[i]["HSourceBillNo"]);
					sub.HSourceBillType=ClsPub.isStrNull(dsMaterial.Tables[0].Rows[i]["HSourceBillType"]);
					sub.HRelationQty=ClsPub.isDoule(dsMaterial.Tables[0].Rows[i]["HRelationQty"]);
					sub.HRelationMoney=ClsPub.isDoule(dsMaterial.Tables[0].Rows[i]["HRelationMoney"]);
                    DetailColl.Add(sub);
                }
                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception Err)
            {
                // No transaction is open in this method, so the catch only stores the message and
                // rethrows.
                sReturn = Err.Message;
                throw (Err);
            }
        }

        /// <summary>
        /// 根据计划单获取下步工序计划单
        /// </summary>
        /// <param name="HMainID"></param>
        /// <param name="HSubID"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool GetNextProcessPlan( long HMainID, long HSubID, ref string sReturn)
        {
            // Picks the smallest hsubid greater than HSubID within the same hmainid; with entries
            // 10, 20 and 30 and HSubID 10, the row for 20 comes back. There is no try block, so
            // database errors reach the caller directly.
            DataSet ds = oCn.RunProcReturn("Select top 1 * from h_v_Sc_ProcessPlanList where hmainid=" +HMainID.ToString()+" and hsubid>"+HSubID.ToString()+" order by hsubid ", "h_v_Sc_ProcessPlanList");
            // When HSubID is the last entry nothing is found, and omodel and DetailColl are left
            // untouched.
            if (ds.Tables[0].Rows.Count == 0)
            {
                sReturn = "单据未找到！";
                return false;
            }
            // The plan row's hprocid becomes the header's inbound process.
            omodel.HInProcID = ClsPub.isLong(ds.Tables[0].Rows[0]["hprocid"]);
  
            // Clears any lines already loaded, including those from ShowBill; because of top 1,
            // the loop adds at most one line.
            DetailColl.Clear();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                ClsSc_ProcProdMoveBillSub sub = new ClsSc_ProcProdMoveBillSub();
                // Only the inbound fields are filled from the plan row; the outbound fields keep
                // the defaults of a new object.
                sub.HInProcPlanBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["工序计划单号"]);
                sub.HInProcPlanInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["hmainid"]);
                sub.HInProcPlanEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["hsubid"]);
                sub.HInCenterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCenterID"]);
                sub.HInSourceID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceID"]);
                DetailColl.Add(sub);
            }
         
            
            // sReturn is left unchanged on success.
            return true;
        }



    }
}
