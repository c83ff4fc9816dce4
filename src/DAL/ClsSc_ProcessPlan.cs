/*
 * Loads a process plan bill from its header table and its entry table into memory for display.
 * ShowBill reads the single header row for a bill key into omodel. It then replaces DetailColl
 * with one entry object per detail row, in the order the query returns them. Both objects are
 * public, so callers read the loaded bill from them after ShowBill returns true. DeleteBill2 does
 * not touch these tables; it updates an ICMO row through a second connection, oK3Cn.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;

using Model;

namespace DAL
{
    public class ClsSc_ProcessPlan : DBUtility.ClsXt_BaseBill
    {

        ///<summary>
        ///工序计划单设置
        ///</summary>
        public Model.ClsSc_ProcessPlanMain omodel = new Model.ClsSc_ProcessPlanMain();
        /// <summary>
        /// Holds the entries of the bill most recently loaded by ShowBill. ShowBill clears it
        /// before refilling, so reusing one instance does not mix entries from different bills.
        /// </summary>
        public List<Model.ClsSc_ProcessPlanSub> DetailColl = new List<Model.ClsSc_ProcessPlanSub>();

        public ClsSc_ProcessPlan()
        {
            // Only one entry table is in use; the other three entry keys are left empty.
            MvarItemKeySub = "Sc_ProcessPlanSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // ShowBill names Sc_ProcessPlanMain and Sc_ProcessPlanSub directly in its queries, so
            // changing these keys does not change what ShowBill reads.
            MvarItemKey = "Sc_ProcessPlanMain";
            MvarReportTitle = "工序计划单";
            // The bill type code is stored as text, exactly as given.
            BillType = "3715";
        }

        ~ClsSc_ProcessPlan()
        {
            DetailColl = null;  //由于包含在模块的类变量中，所以最后需要清除回收资源
        }

        /// <summary>
        /// Uses lngBillKey as the finterid of an ICMO row and writes FCardClosed=1059 to it through
        /// oK3Cn. It returns true whenever RunProc does not throw, leaves sReturn unchanged, and
        /// lets any exception reach the caller.
        /// </summary>
        public bool DeleteBill2(Int64 lngBillKey, ref string sReturn)
        {
            oK3Cn.RunProc("update ICMO set FCardClosed=1059 where finterid=" + lngBillKey.ToString());
            return true;
        }

        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // Builds the query from the key. For example, key 1001 gives Select * from
                // Sc_ProcessPlanMain Where HInterID=1001.
                DataSet oDataSet = oCn.RunProcReturn("Select * from Sc_ProcessPlanMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcessPlanMain");
                // A missing bill is reported through sReturn and a false result, not by throwing.
                // In that case omodel and DetailColl keep whatever they held before.
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first header row is read. Each column is converted through a ClsPub
                // helper chosen to match the type of the model property.
                omodel.HYear = Pub_Class.ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                // HDate and the two plan dates go through isDate. The audit dates further down,
                // such as HBackDate, HCheckDate and HMakeDate, are read as strings.
                omodel.HDate = Pub_Class.ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillNo"]);
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(oDataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HICMOInterID = Pub_Class.ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HMaterID = Pub_Class.ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HMaterNumber"]);
                omodel.HUnitID = Pub_Class.ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HUnitNumber"]);
                omodel.HPlanQty = Pub_Class.ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HPlanBeginDate = Pub_Class.ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HPlanBeginDate"]);
                omodel.HPlanEndDate = Pub_Class.ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HExplanation"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HRemark"]);
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HBacker = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBacker"]);
                omodel.HBackDate = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBackDate"]);
                omodel.HChecker = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HChecker"]);
                omodel.HCheckDate = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HCheckDate"]);
                omodel.HMaker = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HMaker"]);
                omodel.HMakeDate = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HMakeDate"]);
                omodel.HUpDater = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HUpDater"]);
                omodel.HUpDateDate = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HUpDateDate"]);
                omodel.HCloseMan = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HCloseMan"]);
                omodel.HCloseDate = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HCloseDate"]);
                // HCloseType is read through isBool, so the model holds it as a flag and not as a
                // number.
                omodel.HCloseType = Pub_Class.ClsPub.isBool(oDataSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteMan = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HDeleteMan"]);
                omodel.HDeleteDate = Pub_Class.ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HDeleteDate"]);

                // Entries are matched by the same HInterID as the header. A bill with no entry
                // rows ends with an empty DetailColl and still succeeds.
                DataSet oDataSet2 = oCn.RunProcReturn("Select * from Sc_ProcessPlanSub Where HInterID=" + lngBillKey.ToString(), "Sc_ProcessPlanSub");
                DetailColl.Clear();
                for (int i = 0; i < oDataSet2.Tables[0].Rows.Count; i++)
                {
                    // A new model object is created for each row, so each entry in DetailColl is
                    // independent.
                    Model.ClsSc_ProcessPlanSub orow = new Model.ClsSc_ProcessPlanSub();
                    orow.HInterID = Pub_Class.ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HInterID"]);
                    orow.HEntryID = Pub_Class.ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HEntryID"]);
                    orow.HBillNo = Pub_Class.ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HBillNo"]);
                    orow.HProcNo = Pub_Class.ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HProcNo"]);
                    orow.HProcID = Pub_Class.ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HProcID"]);
                    orow.HProcNumber = Pub_Class.ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HProcNumber"]);
                    orow.HWorkRemark = Pub_Class.ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HWorkRemark"]);
                    orow.HCenterID = Pub_Class.ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HCenterID"]);
                    orow.HDeptID = Pub_Class.ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HDeptID"]);
                    orow.HDeptNumber = Pub_Class.ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HDeptNumber"]);
                    orow.HGroupID = Pub_Class.ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HGroupID"]);
                    orow.HGroupNumber = Pub_Class.ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HGroupNumber"]);
                    orow.HWorkerID = Pub_Class.ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HWorkerID"]);
                    orow.HWorkerNumber = Pub_Class.ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HWorkerNumber"]);
                    orow.HSourceID = Pub_Class.ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSourceID"]);
                    orow.HQty = Pub_Class.ClsPub.isDoule(oDataSet2.Tables[0].Rows[i]["HQty"]);
                    orow.HTimeUnit = Pub_Class.ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HTimeUnit"]);
                    // Time and quantity-per-day columns such as HPlanWorkTimes and HBeginDayQty go
                    // through isSingle. Quantity and money columns such as HQty and HRelationMoney
                    // go through isDoule.
                    orow.HPlanWorkTimes = Pub_Class.ClsPub.isSingle(oDataSet2.Tables[0].Rows[i]["HPlanWorkTimes"]);
                    orow.HPlanBeginDate = Pub_Class.ClsPub.isDate(oDataSet2.Tables[0].Rows[i]["HPlanBeginDate"]);
                    orow.HPlanEndDate = Pub_Class.ClsPub.isDate(oDataSet2.Tables[0].Rows[i]["HPlanEndDate"]);
                    orow.HICMOInterID = Pub_Class.ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HICMOInterID"]);
                    orow.HICMOBillNo = Pub_Class.ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HICMOBillNo"]);
                    orow.HSeOrderInterID = Pub_Class.ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSeOrderInterID"]);
                    orow.HSeOrderEntryID = Pub_Class.ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    orow.HSeOrderBillNo = Pub_Class.ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    orow.HWorkingQty = Pub_Class.ClsPub.isDoule(oDataSet2.Tables[0].Rows[i]["HWorkingQty"]);
                    orow.HCloseMan = Pub_Class.ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HCloseMan"]);
                    orow.HCloseType = Pub_Class.ClsPub.isBool(oDataSet2.Tables[0].Rows[i]["HCloseType"]);
                    orow.HRemark = Pub_Class.ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HRemark"]);
                    orow.HSourceInterID = Pub_Class.ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSourceInterID"]);
                    orow.HSourceEntryID = Pub_Class.ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSourceEntryID"]);
                    orow.HSourceBillNo = Pub_Class.ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HSourceBillNo"]);
                    orow.HSourceBillType = Pub_Class.ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HSourceBillType"]);
                    orow.HRelationQty = Pub_Class.ClsPub.isDoule(oDataSet2.Tables[0].Rows[i]["HRelationQty"]);
                    orow.HRelationMoney = Pub_Class.ClsPub.isDoule(oDataSet2.Tables[0].Rows[i]["HRelationMoney"]);
                    orow.HBeginDayQty = Pub_Class.ClsPub.isSingle(oDataSet2.Tables[0].Rows[i]["HBeginDayQty"]);
                    orow.HBeginFixQty = Pub_Class.ClsPub.isSingle(oDataSet2.Tables[0].Rows[i]["HBeginFixQty"]);
                    orow.HFixWorkDays = Pub_Class.ClsPub.isSingle(oDataSet2.Tables[0].Rows[i]["HFixWorkDays"]);
                    orow.HTrunWorkDays = Pub_Class.ClsPub.isSingle(oDataSet2.Tables[0].Rows[i]["HTrunWorkDays"]);
                    orow.HReadyTimes = Pub_Class.ClsPub.isSingle(oDataSet2.Tables[0].Rows[i]["HReadyTimes"]);
                    orow.HReadyTime = Pub_Class.ClsPub.isSingle(oDataSet2.Tables[0].Rows[i]["HReadyTime"]);
                    orow.HQueueTime = Pub_Class.ClsPub.isSingle(oDataSet2.Tables[0].Rows[i]["HQueueTime"]);
                    orow.HMoveTime = Pub_Class.ClsPub.isSingle(oDataSet2.Tables[0].Rows[i]["HMoveTime"]);
                    DetailColl.Add(orow);
                }

                // Success is reported both through this message and through the true result.
                sReturn = "显示单据成功！";
                return true;

            }
            catch (System.Exception ex)
            {
                // Because sReturn is passed by reference, the caller already sees the exception
                // message when the rethrown exception reaches it. Part of omodel or DetailColl may
                // have been filled by then.
                sReturn = ex.Message;
                throw ex;
            }
        }

    }
}
