/*
 * Loads two kinds of bills into in-memory models; each is stored as one header row plus detail
 * rows keyed by HInterID. ShowBill reads the header table into omodel and the detail table into
 * DetailColl, and returns false with a message when no header row exists.
 * ClsSc_MouldMaintainPlanBill also approves a bill in CheckBill: it stamps HChecker and
 * HCheckDate, then runs h_p_Kf_MoveStockBill_Add with a newly created bill ID and code. All of
 * this happens inside one transaction on oCn, so a failure at any step rolls back the whole
 * approval. Both classes use the inherited oCn and the table keys set in their constructors.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using SQLHelper;
using Pub_Class;
using Model;
using System.Data;


namespace DAL
{
    /// <summary>
    /// Reads a bill from Sc_MouldRepairCheckBillMain and its lines from Sc_MouldRepairCheckBillSub.
    /// The constructor's keys and type codes are what the base bill class sees for this bill.
    /// </summary>
    public class ClsSc_MouldRepairCheckBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last shown. ShowBill overwrites its fields in place rather than
        /// creating a new instance.
        /// </summary>
        public Model.ClsSc_MouldRepairCheckBillMain omodel = new ClsSc_MouldRepairCheckBillMain();
        /// <summary>
        /// Detail lines of the bill last shown, rebuilt on each successful ShowBill in the order
        /// the database returns the rows.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsSc_MouldRepairCheckBillSub> DetailColl = new List<ClsSc_MouldRepairCheckBillSub>();
        public ClsSc_MouldRepairCheckBill()
        {
            // Empty Sub2 to Sub4 keys mean only one detail table is named for this bill.
            MvarItemKeySub = "Sc_MouldRepairCheckBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";


            MvarItemKey = "Sc_MouldRepairCheckBillMain";
            MvarReportTitle = "模具维修验收单";
            BillType = "3815";
            HBillSubType = "3815";

        }
        /// <summary>
        /// Drops the reference to the detail list when the object is finalized; nothing else is
        /// released.
        /// </summary>
        ~ClsSc_MouldRepairCheckBill()
        {
            DetailColl = null;
        }

        

        /// <summary>
        /// lngBillKey is a long, so the WHERE clause gets digits only. When the header row is
        /// missing, it returns false with sReturn set and leaves DetailColl untouched. Otherwise it
        /// fills omodel, replaces DetailColl with the detail rows and returns true, even when there
        /// are no detail rows.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                //显示主单
                DataSet oDs = oCn.RunProcReturn("Select * from Sc_MouldRepairCheckBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldRepairCheckBillMain");
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }


                // Text columns read with ToString().Trim() become an empty string when the value
                // is DBNull, because DBNull.ToString returns an empty string. Numeric, date and
                // flag columns go through the ClsPub converters instead.
                omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = oDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(oDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDs.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = oDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // The make, update, back, check, close and delete dates are kept as trimmed text,
                // not parsed, so their format is whatever the value's string conversion gives.
                omodel.HMakeDate = oDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = oDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = oDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = oDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                //*****************************************
                omodel.HMouldID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HMouldID"]);
                omodel.HCheckBeginDate = oDs.Tables[0].Rows[0]["HCheckBeginDate"].ToString().Trim();
                omodel.HCheckResult = oDs.Tables[0].Rows[0]["HCheckResult"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HManagerID"]);
                omodel.HDeptID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HDeptID"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HExplanation = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HExplanation"]);
                //*****************************************



                //显示分单
                DataSet oDsSub = oCn.RunProcReturn("Select * from Sc_MouldRepairCheckBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_MouldRepairCheckBillSub");
                // Clearing first keeps lines from an earlier ShowBill call from piling up when the
                // same object is reused.
                DetailColl.Clear();
                //显示明细
                for (int iLoop = 0; iLoop < oDsSub.Tables[0].Rows.Count; iLoop++)
                {
                    // Each row becomes a new item, added in loop order. HInterID is read from the
                    // row, so every item carries the key it was selected by.
                    ClsSc_MouldRepairCheckBillSub oitem = new ClsSc_MouldRepairCheckBillSub();
                    //*****************************************
                    oitem.HInterID = ClsPub.isLong(oDsSub.Tables[0].Rows[iLoop]["HInterID"]);
                    oitem.HEntryID = ClsPub.isLong(oDsSub.Tables[0].Rows[iLoop]["HEntryID"]);
                    oitem.HSourceInterID = ClsPub.isLong(oDsSub.Tables[0].Rows[iLoop]["HSourceInterID"]);
                    oitem.HSourceEntryID = ClsPub.isLong(oDsSub.Tables[0].Rows[iLoop]["HSourceEntryID"]);
                    oitem.HSourceBillType = oDsSub.Tables[0].Rows[iLoop]["HSourceBillType"].ToString().Trim();
                    oitem.HSourceBillNo = oDsSub.Tables[0].Rows[iLoop]["HSourceBillNo"].ToString().Trim();
                    oitem.HRelationQty = ClsPub.isDoule( oDsSub.Tables[0].Rows[iLoop]["HRelationQty"]);
                    oitem.HRelationMoney = ClsPub.isDoule(oDsSub.Tables[0].Rows[iLoop]["HRelationMoney"]);
                    oitem.HCloseMan = ClsPub.isStrNull(oDsSub.Tables[0].Rows[iLoop]["HCloseMan"]);
                    oitem.HCloseType = ClsPub.isBool(oDsSub.Tables[0].Rows[iLoop]["HCloseType"]);
                    oitem.HEntryCloseDate = ClsPub.isDate(oDsSub.Tables[0].Rows[iLoop]["HEntryCloseDate"]);
                    oitem.HRemark = oDsSub.Tables[0].Rows[iLoop]["HRemark"].ToString().Trim();
                    oitem.HRepairCheckID = ClsPub.isLong(oDsSub.Tables[0].Rows[iLoop]["HRepairCheckID"]);
                    oitem.HRepairCheckContent = oDsSub.Tables[0].Rows[iLoop]["HRepairCheckContent"].ToString().Trim();
                    oitem.HManagerID = ClsPub.isLong(oDsSub.Tables[0].Rows[iLoop]["HManagerID"]);
                    //*****************************************


                    DetailColl.Add(oitem);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message goes into sReturn before the rethrow, so a caller that catches the
                // exception still sees it in the ref argument.
                sReturn = e.Message;
                throw e;
            }

        }
    }
    /// <summary>
    /// Same header and detail loading as the repair check bill, over Sc_MouldMaintainPlanBillMain
    /// and Sc_MouldMaintainPlanBillSub, plus CheckBill for approval.
    /// </summary>
    public class ClsSc_MouldMaintainPlanBill : ClsXt_BaseBill
    {
        public Model.ClsSc_MouldMaintainPlanBillMain omodel = new ClsSc_MouldMaintainPlanBillMain();
        public System.Collections.Generic.List<Model.ClsSc_MouldMaintainPlanBillSub> DetailColl = new List<ClsSc_MouldMaintainPlanBillSub>();
        public ClsSc_MouldMaintainPlanBill()
        {
            MvarItemKeySub = "Sc_MouldMaintainPlanBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";


            MvarItemKey = "Sc_MouldMaintainPlanBillMain";
            MvarReportTitle = "模具保养计划表";
            BillType = "3818";
            HBillSubType = "3818";

        }
        ~ClsSc_MouldMaintainPlanBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Works like the repair check bill's ShowBill. A missing header returns false; otherwise
        /// omodel is overwritten and DetailColl rebuilt. Exceptions set sReturn before rethrowing.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
      
                //显示主单
                DataSet oDs = oCn.RunProcReturn("Select * from Sc_MouldMaintainPlanBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldMaintainPlanBillMain");
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }


                omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = oDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(oDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDs.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = oDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = oDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = oDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = oDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                //*****************************************
                omodel.HCycleUnit = oDs.Tables[0].Rows[0]["HCycleUnit"].ToString().Trim();
                omodel.HCheckCycle = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckCycle"]);
                omodel.HBeginDate = oDs.Tables[0].Rows[0]["HBeginDate"].ToString().Trim();
                omodel.HEndDate = oDs.Tables[0].Rows[0]["HEndDate"].ToString().Trim();
                omodel.HInnerBillNo = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HExplanation = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HExplanation"]);
                //*****************************************



                //显示分单
                DataSet oDsSub = oCn.RunProcReturn("Select * from Sc_MouldMaintainPlanBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_MouldMaintainPlanBillSub");
                // Cleared only after the header has loaded, so a missing bill leaves the previous
                // lines in place.
                DetailColl.Clear();
                //显示明细
                for (int iLoop = 0; iLoop < oDsSub.Tables[0].Rows.Count; iLoop++)
                {
                    ClsSc_MouldMaintainPlanBillSub oitem = new ClsSc_MouldMaintainPlanBillSub();
                    //*****************************************
                    oitem.HInterID = ClsPub.isLong(oDsSub.Tables[0].Rows[iLoop]["HInterID"]);
                    oitem.HEntryID = ClsPub.isLong(oDsSub.Tables[0].Rows[iLoop]["HEntryID"]);
                    oitem.HSourceInterID = ClsPub.isLong(oDsSub.Tables[0].Rows[iLoop]["HSourceInterID"]);
                    oitem.HSourceEntryID = ClsPub.isLong(oDsSub.Tables[0].Rows[iLoop]["HSourceEntryID"]);
                    oitem.HSourceBillType = oDsSub.Tables[0].Rows[iLoop]["HSourceBillType"].ToString().Trim();
                    oitem.HSourceBillNo = oDsSub.Tables[0].Rows[iLoop]["HSourceBillNo"].ToString().Trim();
                    oitem.HRelationQty = ClsPub.isDoule(oDsSub.Tables[0].Rows[iLoop]["HRelationQty"]);
                    oitem.HRelationMoney = ClsPub.isDoule(oDsSub.Tables[0].Rows[iLoop]["HRelationMoney"]);
                    oitem.HCloseMan = ClsPub.isStrNull(oDsSub.Tables[0].Rows[iLoop]["HCloseMan"]);
                    oitem.HCloseType = ClsPub.isBool(oDsSub.Tables[0].Rows[iLoop]["HCloseType"]);
                    oitem.HEntryCloseDate = ClsPub.isDate(oDsSub.Tables[0].Rows[iLoop]["HEntryCloseDate"]);
                    oitem.HRemark = oDsSub.Tables[0].Rows[iLoop]["HRemark"].ToString().Trim();
                    // Lines here carry item, unit and quantity columns in place of the repair
                    // check fields.
                    oitem.HMaterID = ClsPub.isLong(oDsSub.Tables[0].Rows[iLoop]["HMaterID"]);
                    oitem.HUnitID = ClsPub.isLong(oDsSub.Tables[0].Rows[iLoop]["HUnitID"]);
                    oitem.HQty = ClsPub.isDoule(oDsSub.Tables[0].Rows[iLoop]["HQty"]);
                    oitem.HQtyMust = ClsPub.isDoule(oDsSub.Tables[0].Rows[iLoop]["HQtyMust"]);
                    //*****************************************


                    DetailColl.Add(oitem);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }

        }

        /// <summary>
        /// Approves one bill and, in the same transaction, calls h_p_Kf_MoveStockBill_Add with the
        /// bill key, a new bill ID, a new bill code and the user name. On success it returns true
        /// with an empty sReturn. Any failure, including a bill that is already approved, sets
        /// sReturn to the message, rolls back and rethrows.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                
                //1审核
                string sUserName = ClsPub.CurUserName;
                // Read before the transaction starts. The user name is used for both the approval
                // stamp and the procedure call; the date only for the stamp.
                string sDate = ClsPub.GetServerDate(-1L);
                oCn.BeginTran();
                // A non-empty HChecker means the bill was already approved, so this exception
                // sends control to the rollback in the catch. If no row has this HInterID, Rows[0]
                // throws and ends the same way.
                if (ClsPub.isStrNull(oCn.RunProcReturn("Select HChecker from " + MvarItemKey + " Where HInterID=" + lngBillKey.ToString(), MvarItemKey).Tables[0].Rows[0][0]) != "")
                    throw new Exception("单据已审核！");
                // The user name has its single quotes doubled so it stays inside the literal.
                // HCheckDate gets the server date string as is.
                oCn.RunProc(" Update " + MvarItemKey + " set HChecker='" + (sUserName ?? "").Replace("'", "''") +
                    "',HCheckDate='" + sDate +
                    "' Where HInterID=" + lngBillKey.ToString());
                
                //2，生成调拨单
                long lNewBillID = ClsPub.CreateBillID("1207", ref ClsPub.sExeReturnInfo);
                // The new ID and code come from ClsPub for type 1207 and are used only as
                // arguments to the stored procedure below.
                string sNewBillCode = ClsPub.CreateBillCode("1207", ref ClsPub.sExeReturnInfo, true);
                oCn.RunProc("exec h_p_Kf_MoveStockBill_Add " + lngBillKey.ToString() +
                    "," + lNewBillID.ToString() + ",'" + sNewBillCode + "','" + (sUserName ?? "").Replace("'", "''") + "'");
                // Commit comes after both the update and the procedure, so the approval stamp and
                // the procedure's work are kept or discarded together.
                oCn.Commit();


                

                sReturn = "";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // Undoes the approval update if it ran, so a failed procedure call does not leave
                // the bill stamped as approved.
                oCn.RollBack();

                throw e;
            }
        }
    }
}
