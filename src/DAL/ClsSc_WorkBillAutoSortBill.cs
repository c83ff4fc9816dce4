/*
 * Holds the header and detail rows of one scheduling dispatch run and moves them between memory
 * and the Sc_WorkBillAutoSortBillMain and Sc_WorkBillAutoSortBillSub tables through the inherited
 * oCn connection. AddBill writes every header in MainColl, with its matching rows from DetailColl,
 * inside one transaction and stamps each row with a relation ID that groups the run. The ShowBill
 * variants reload a run by that relation ID, each from a different view, query shape or column
 * set, and refill MainColl, Main2Coll and DetailColl. GetRelationInterIDByDept and
 * GetRelationInterIDByDeptUser return the largest relation ID for a department, which is the key
 * those loaders take. The remaining methods wrap stored procedures for clearing runs, reading
 * source quantities and setting status, and toggle the HHangUp flag on every header row that
 * shares an ICMO ID.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;
using Model;
using DBUtility;
namespace DAL
{
    public class ClsSc_WorkBillAutoSortBill : ClsXt_BaseBill
    {
        public long HRelationInterID = 0;
        public ClsSc_WorkBillAutoSortBillMain omodel = new ClsSc_WorkBillAutoSortBillMain();
        /// <summary>
        /// Header models of the current run. AddBill inserts each of them, and every ShowBill
        /// variant clears this list and refills it from the database.
        /// </summary>
        public System.Collections.Generic.List<ClsSc_WorkBillAutoSortBillMain> MainColl = new System.Collections.Generic.List<ClsSc_WorkBillAutoSortBillMain>();
        /// <summary>
        /// Filled only by ShowBillByProc, with one entry per header row (no DISTINCT). Unlike
        /// MainColl in that method, these entries carry HInterID, HProcID, HSourceID and the
        /// process plan IDs.
        /// </summary>
        public System.Collections.Generic.List<ClsSc_WorkBillAutoSortBillMain> Main2Coll = new System.Collections.Generic.List<ClsSc_WorkBillAutoSortBillMain>();
        /// <summary>
        /// Detail rows for the headers in MainColl. They are linked to a header only through
        /// HInterID, and AddBill relies on that link when MainColl holds more than one header.
        /// </summary>
        public System.Collections.Generic.List<ClsSc_WorkBillAutoSortBillSub> DetailColl = new System.Collections.Generic.List<ClsSc_WorkBillAutoSortBillSub>();
        public System.Collections.Generic.List<ClsSc_WorkBillAutoSortBillMain> MainICMOColl = new System.Collections.Generic.List<ClsSc_WorkBillAutoSortBillMain>();

        /// <summary>
        /// Sets the base-class keys for the header and detail tables, the report title and the bill
        /// type codes. AddBill writes BillType and HBillSubType, here a single space, into every
        /// header row. Only the first detail key is set; the other three stay empty.
        /// </summary>
        public ClsSc_WorkBillAutoSortBill():base()
        {
            MvarItemKeySub = "Sc_WorkBillAutoSortBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_WorkBillAutoSortBillMain";
            MvarReportTitle = "排程派工单";
            BillType = "3749";
            HBillSubType = " ";
        }

        ~ClsSc_WorkBillAutoSortBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles every single quote and turns null into an empty string so the value can sit
        /// between quotes in a concatenated SQL literal. For example, a'b becomes a''b.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }


        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                oCn.RollBack();
                throw err;
            }
        }

        /// <summary>
        /// Inserts each header in MainColl, followed by its detail rows, inside one transaction on
        /// oCn. If any insert fails, sReturn receives the error message, the whole batch is rolled
        /// back and the exception is rethrown, so no part of the run is kept. The relation ID
        /// written to both tables is the HRelationInterID parameter, which shadows the field of the
        /// same name. Models keep their own HInterID values because nothing here assigns new ones,
        /// so callers must set them before calling.
        /// </summary>
        public bool AddBill(long sDeptID,long HRelationInterID,ref string sReturn)//添加表头
        {


            try
            {
                long lngInterID = 0;
                // The transaction has to be open before the first insert so that the Commit or
                // RollBack below covers every row of the run.
                oCn.BeginTran();

                foreach (ClsSc_WorkBillAutoSortBillMain omodel in MainColl)
                {
                    // The column list and the value list are matched by position. A new column
                    // must be added at the same place in both lists, or the insert fails or stores
                    // values in the wrong columns. HBillType and HBillSubType come from this class
                    // rather than from the model. HMaker is the current user and HMakeDate is the
                    // server's getdate(). The date columns use ToShortDateString, so their text
                    // follows the current culture. HKTQ and HLocked are written as 1 or 0.
                    oCn.RunProc("Insert Into Sc_WorkBillAutoSortBillMain   (HBillType,HBillSubType" +
                        ",HInterID,HBillNo,HDate,HMaker,HMakeDate,HYear,HPeriod,HRemark,HICMOStatus,HDeptID" +
                        ",HDeptNumber,HMaterID,HMaterNumber,HSourceID,HSourceNumber,HUnitID,HUnitNumber,HWorkerID,HWorkerNumber" +
                        ",HGroupID,HGroupNumber,HYX,HWorkQty,HWorkTimes,HReadyQty,HPlanBeginDate,HPlanEndDate,HLastBeginDate" +
                        ",HLastEndDate,HPlanQty,HProcID,HProdTimes,HRelationQty,HKTQ,HOrderNeedQty,HReadyTimes" +
                        ",HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HICMOInterID,HICMOBillNo,HOrderCommitDate,HProcPlanInterID" +
                        ",HProcPlanEntryID,HProcPlanBillNo,HSeOrderBillNo,HSeOrderInterID,HSeOrderEntryID,HRelationInterID,HSplitPlanQty,HSplitRelationQty,HSplitNO,HLocked" +
                        ",HSourceQty,HWorkShopID,HOrderLev" +
                        ")  values('" +
                        BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','" +
                        omodel.HDate + "','" + SqlStr(ClsPub.CurUserName) + "',getdate()," + omodel.HYear.ToString() + "," + 
                        omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "'," + omodel.HICMOStatus.ToString() + "," +
                        omodel.HDeptID.ToString() + ",'" + SqlStr(omodel.HDeptNumber) + "'," + omodel.HMaterID.ToString() + ",'" + 
                        SqlStr(omodel.HMaterNumber) + "'," + omodel.HSourceID.ToString() + ",'" + SqlStr(omodel.HSourceNumber) + "'," + 
                        omodel.HUnitID.ToString() + ",'" + SqlStr(omodel.HUnitNumber) + "'," + omodel.HWorkerID.ToString() + ",'" + 
                        SqlStr(omodel.HWorkerNumber) + "'," + omodel.HGroupID.ToString() + ",'" + SqlStr(omodel.HGroupNumber) + 
                        "','"+SqlStr(omodel.HYX.ToString()) + "'," + omodel.HWorkQty.ToString() + "," + omodel.HWorkTimes.ToString() + "," + 
                        omodel.HReadyQty.ToString() + ",'" + omodel.HPlanBeginDate.ToShortDateString() + "','" +
                        omodel.HPlanEndDate.ToShortDateString() + "','" + omodel.HLastBeginDate.ToShortDateString() + "','" + 
                        omodel.HLastEndDate.ToShortDateString() + "'," + omodel.HPlanQty.ToString() + "," + omodel.HProcID.ToString() + "," + 
                        omodel.HProdTimes.ToString() + "," + omodel.HRelationQty.ToString() + "," + Convert.ToString(omodel.HKTQ ? 1 : 0) + "," + 
                        omodel.HOrderNeedQty.ToString() + "," + omodel.HReadyTimes.ToString() + "," + 
                        omodel.HSourceInterID.ToString() + "," + omodel.HSourceEntryID.ToString() + ",'" + SqlStr(omodel.HSourceBillNo) + 
                        "','" + SqlStr(omodel.HSourceBillType) + "'," + omodel.HICMOInterID.ToString() + ",'" + SqlStr(omodel.HICMOBillNo) + 
                        "','" + omodel.HOrderCommitDate.ToShortDateString() + "'," + omodel.HProcPlanInterID.ToString() + 
                        "," + omodel.HProcPlanEntryID.ToString() + ",'" + SqlStr(omodel.HProcPlanBillNo) + "','" + SqlStr(omodel.HSeOrderBillNo) + "'," +
                        omodel.HSeOrderInterID.ToString() + "," + omodel.HSeOrderEntryID.ToString() + "," + HRelationInterID.ToString() + 
                        "," + omodel.HSplitPlanQty.ToString() + "," + omodel.HSplitRelationQty.ToString() + 
                        ",'" + SqlStr(omodel.HSplitNO) + "'," + Convert.ToString(omodel.HLocked ? 1 : 0)+
                        "," + omodel.HSourceQty.ToString() + "," +
                        omodel.HWorkShopID.ToString() + ",'" + SqlStr(ClsPub.isStrNull(omodel.Horderlev)) +  "') ");

                    lngInterID = omodel.HInterID;

                    // Scans the whole DetailColl once for each header, so the work grows with
                    // headers times detail rows.
                    foreach (ClsSc_WorkBillAutoSortBillSub osub in DetailColl)
                    {
                        // With a single header, every detail row is inserted under it whatever the
                        // row's own HInterID is. With two or more headers, only rows whose
                        // HInterID matches are inserted. Example: headers 10 and 11 with detail
                        // HInterIDs 10, 10 and 11 give two rows under 10 and one under 11. A
                        // detail with HInterID 12 would be dropped.
                        if (MainColl.Count > 1 && osub.HInterID != omodel.HInterID)
                            continue;
                        // The header's HInterID is written rather than the row's own. HBTimes and
                        // HETimes pass through ClsPub.isDate before being quoted. HLocked becomes
                        // 1 or 0, and every row gets the same relation ID as its header.
                        oCn.RunProc("Insert into Sc_WorkBillAutoSortBillSub" +
                            "  (HInterID,HEntryID,HLocked,HMasterDate,HDate,HQty,HTimes,HUseTimes,HStatusTag,HiForeColor,HiBackColor,HRemark" +
                            ",HRelationInterID,HBTimes,HETimes,HInStockDays) values(" +
                            omodel.HInterID.ToString() + "," +  osub.HEntryID.ToString() +
                            "," + Convert.ToString(osub.HLocked ? 1  : 0) + ",'" + osub.HMasterDate.ToShortDateString() +
                            "','" + osub.HDate.ToShortDateString() + "'," + osub.HQty.ToString() + "," + osub.HTimes.ToString() + "," +
                            osub.HUseTimes.ToString()+ "," + osub.HStatusTag.ToString() + "," + osub.HiForeColor.ToString() + "," +
                            osub.HiBackColor.ToString() + ",'" + SqlStr(osub.HRemark) + "'"  + "," + HRelationInterID.ToString() +
                            ",'" + ClsPub.isDate(osub.HBTimes) + "','" + ClsPub.isDate(osub.HETimes) + "'," + osub.HInStockDays.ToString() + ") ");
                    }

                }

                // The message is set before Commit. If Commit throws, the catch block replaces it
                // with the error text.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                oCn.RollBack();
                throw err;
            }
        }

        /// <summary>
        /// Loads every header of a run whose HDeleteMan is empty from the view
        /// h_v_Sc_WorkBillAutoSortBillMain. For each header it then runs a separate query for its
        /// detail rows by HInterID. Errors set sReturn and return false instead of propagating.
        /// HWorkShopID, Horderlev and the detail HBTimes/HETimes values are not read here.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from h_v_Sc_WorkBillAutoSortBillMain Where HDeleteMan='' and HRelationInterID=" + lngBillKey.ToString(), "Sc_WorkBillAutoSortBillMain");
                // On no match it returns before clearing anything, so MainColl and DetailColl keep
                // whatever they held from an earlier load.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // MainColl is emptied only after at least one header row is known to exist.
                MainColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsSc_WorkBillAutoSortBillMain omodel = new ClsSc_WorkBillAutoSortBillMain();
                    omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    omodel.HBillNo = ds.Tables[0].Rows[i]["HBillNo"].ToString().Trim();
                    omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HDate"]);
                    omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[i]["HYear"]);
                    omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[i]["HPeriod"]);
                    omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCheckItemNowID"]);
                    omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCheckItemNextID"]);
                    omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCheckFlowID"]);
                    omodel.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[i]["HBillStatus"]);
                    omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBillType"]);
                    omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBillSubType"]);
                    omodel.HMaker = ds.Tables[0].Rows[i]["HMaker"].ToString().Trim();
                    omodel.HMakeDate = ds.Tables[0].Rows[i]["HMakeDate"].ToString().Trim();
                    omodel.HUpDateDate = ds.Tables[0].Rows[i]["HUpDateDate"].ToString().Trim();
                    omodel.HUpDater = ds.Tables[0].Rows[i]["HUpDater"].ToString().Trim();
                    omodel.HBackDate = ds.Tables[0].Rows[i]["HBackDate"].ToString().Trim();
                    omodel.HBacker = ds.Tables[0].Rows[i]["HBacker"].ToString().Trim();
                    omodel.HCheckDate = ds.Tables[0].Rows[i]["HCheckDate"].ToString().Trim();
                    omodel.HChecker = ds.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    omodel.HCloseDate = ds.Tables[0].Rows[i]["HCloseDate"].ToString().Trim();
                    omodel.HCloseMan = ds.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
                    omodel.HDeleteDate = ds.Tables[0].Rows[i]["HDeleteDate"].ToString().Trim();
                    omodel.HDeleteMan = ds.Tables[0].Rows[i]["HDeleteMan"].ToString().Trim();
                    omodel.HICMOStatus = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOStatus"]);
                    omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[i]["HDeptID"]);
                    omodel.HDeptNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HDeptNumber"]);
                    omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    omodel.HMaterNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HMaterNumber"]);
                    omodel.HSourceID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceID"]);
                    omodel.HSourceNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceNumber"]);
                    omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    omodel.HUnitNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HUnitNumber"]);
                    omodel.HWorkerID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWorkerID"]);
                    omodel.HWorkerNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HWorkerNumber"]);
                    omodel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[i]["HGroupID"]);
                    omodel.HGroupNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HGroupNumber"]);
                    omodel.HYX = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HYX"]);
                    // HSourceQty is read here but not in ShowBillByICMO, so models from that
                    // method keep the model's default value for it.
                    omodel.HSourceQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HSourceQty"]);
                    omodel.HWorkQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HWorkQty"]);
                    omodel.HWorkTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HWorkTimes"]);
                    omodel.HReadyQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HReadyQty"]);
                    omodel.HPlanBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanBeginDate"]);
                    omodel.HPlanEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanEndDate"]);
                    omodel.HLastBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastBeginDate"]);
                    omodel.HLastEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastEndDate"]);
                    omodel.HPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPlanQty"]);
                    omodel.HProcID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcID"]);
                    omodel.HProdTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HProdTimes"]);
                    omodel.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    omodel.HKTQ = ClsPub.isBool(ds.Tables[0].Rows[i]["HKTQ"]);
                    omodel.HReadyTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HReadyTimes"]);
                    omodel.HOrderNeedQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HOrderNeedQty"]);
                    omodel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    omodel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillNo"]);
                    omodel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillType"]);
                    omodel.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOInterID"]);
                    omodel.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HICMOBillNo"]);
                    omodel.HOrderCommitDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HOrderCommitDate"]);
                    omodel.HProcPlanInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcPlanInterID"]);
                    omodel.HProcPlanEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    omodel.HProcPlanBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HProcPlanBillNo"]);
                    omodel.HSeOrderBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodel.HSeOrderInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodel.HSeOrderEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSeOrderEntryID"]);

                    omodel.HRelationInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HRelationInterID"]);
                    omodel.HSplitPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HSplitPlanQty"]);
                    omodel.HSplitRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HSplitRelationQty"]);
                    omodel.HSplitNO = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSplitNO"]);
                    omodel.HLocked = ClsPub.isBool(ds.Tables[0].Rows[i]["HLocked"]);




                    // One round trip per header. There is no ORDER BY, so detail rows come in the
                    // order the database returns them.
                    DataSet ds2 = oCn.RunProcReturn("Select * from Sc_WorkBillAutoSortBillSub Where HInterID=" + omodel.HInterID.ToString(), "Sc_WorkBillAutoSortBillSub");
                    // DetailColl is cleared after the first detail query rather than before the
                    // loop. If that query throws, MainColl is already empty while DetailColl still
                    // holds rows from an earlier load.
                    if (i == 0) DetailColl.Clear();
                    for (int n = 0; n < ds2.Tables[0].Rows.Count; n++)
                    {
                        ClsSc_WorkBillAutoSortBillSub osub = new ClsSc_WorkBillAutoSortBillSub();
                        osub.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[n]["HInterID"]);
                        osub.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[n]["HEntryID"]);
                        osub.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[n]["HCloseMan"]);
                        osub.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[n]["HCloseType"]);
                        osub.HRemark = ds2.Tables[0].Rows[n]["HRemark"].ToString().Trim();
                        osub.HLocked = ClsPub.isBool(ds2.Tables[0].Rows[n]["HLocked"]);
                        osub.HMasterDate = ClsPub.isDate(ds2.Tables[0].Rows[n]["HMasterDate"]);
                        osub.HDate = ClsPub.isDate(ds2.Tables[0].Rows[n]["HDate"]);
                        osub.HQty = ClsPub.isLong(ds2.Tables[0].Rows[n]["HQty"]);
                        osub.HTimes = ClsPub.isLong(ds2.Tables[0].Rows[n]["HTimes"]);
                        osub.HUseTimes = ClsPub.isLong(ds2.Tables[0].Rows[n]["HUseTimes"]);
                        osub.HStatusTag = ClsPub.isLong(ds2.Tables[0].Rows[n]["HStatusTag"]);
                        osub.HiForeColor = ClsPub.isLong(ds2.Tables[0].Rows[n]["HiForeColor"]);
                        osub.HiBackColor = ClsPub.isLong(ds2.Tables[0].Rows[n]["HiBackColor"]);
                        osub.HRelationInterID = ClsPub.isLong(ds2.Tables[0].Rows[n]["HRelationInterID"]);
                        DetailColl.Add(osub);
                    }

                    // Each header is added after its details, so MainColl keeps the row order of
                    // the view.
                    MainColl.Add(omodel);
                }


                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return false;
            }
        }

        /// <summary>
        /// Does the same as ShowBill but reads the view h_v_Sc_WorkBillAutoSortBillMain_ICMO and
        /// sorts each header's detail rows by HInterID and HEntryID. On error it sets sReturn and
        /// rethrows, where ShowBill returns false, so callers need a try/catch.
        /// </summary>
        public bool ShowBillByICMO(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from h_v_Sc_WorkBillAutoSortBillMain_ICMO Where HDeleteMan='' and HRelationInterID=" + lngBillKey.ToString(), "h_v_Sc_WorkBillAutoSortBillMain_ICMO");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                MainColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsSc_WorkBillAutoSortBillMain omodel = new ClsSc_WorkBillAutoSortBillMain();
                    omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    omodel.HBillNo = ds.Tables[0].Rows[i]["HBillNo"].ToString().Trim();
                    omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HDate"]);
                    omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[i]["HYear"]);
                    omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[i]["HPeriod"]);
                    omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCheckItemNowID"]);
                    omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCheckItemNextID"]);
                    omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCheckFlowID"]);
                    omodel.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[i]["HBillStatus"]);
                    omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBillType"]);
                    omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBillSubType"]);
                    omodel.HMaker = ds.Tables[0].Rows[i]["HMaker"].ToString().Trim();
                    omodel.HMakeDate = ds.Tables[0].Rows[i]["HMakeDate"].ToString().Trim();
                    omodel.HUpDateDate = ds.Tables[0].Rows[i]["HUpDateDate"].ToString().Trim();
                    omodel.HUpDater = ds.Tables[0].Rows[i]["HUpDater"].ToString().Trim();
                    omodel.HBackDate = ds.Tables[0].Rows[i]["HBackDate"].ToString().Trim();
                    omodel.HBacker = ds.Tables[0].Rows[i]["HBacker"].ToString().Trim();
                    omodel.HCheckDate = ds.Tables[0].Rows[i]["HCheckDate"].ToString().Trim();
                    omodel.HChecker = ds.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    omodel.HCloseDate = ds.Tables[0].Rows[i]["HCloseDate"].ToString().Trim();
                    omodel.HCloseMan = ds.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
                    omodel.HDeleteDate = ds.Tables[0].Rows[i]["HDeleteDate"].ToString().Trim();
                    omodel.HDeleteMan = ds.Tables[0].Rows[i]["HDeleteMan"].ToString().Trim();
                    omodel.HICMOStatus = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOStatus"]);
                    omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[i]["HDeptID"]);
                    omodel.HDeptNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HDeptNumber"]);
                    omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    omodel.HMaterNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HMaterNumber"]);
                    omodel.HSourceID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceID"]);
                    omodel.HSourceNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceNumber"]);
                    omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    omodel.HUnitNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HUnitNumber"]);
                    omodel.HWorkerID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWorkerID"]);
                    omodel.HWorkerNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HWorkerNumber"]);
                    omodel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[i]["HGroupID"]);
                    omodel.HGroupNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HGroupNumber"]);
                    omodel.HYX = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HYX"]);
                    omodel.HWorkQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HWorkQty"]);
                    omodel.HWorkTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HWorkTimes"]);
                    omodel.HReadyQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HReadyQty"]);
                    omodel.HPlanBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanBeginDate"]);
                    omodel.HPlanEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanEndDate"]);
                    omodel.HLastBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastBeginDate"]);
                    omodel.HLastEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastEndDate"]);
                    omodel.HPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPlanQty"]);
                    omodel.HProcID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcID"]);
                    omodel.HProdTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HProdTimes"]);
                    omodel.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    omodel.HKTQ = ClsPub.isBool(ds.Tables[0].Rows[i]["HKTQ"]);
                    omodel.HReadyTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HReadyTimes"]);
                    omodel.HOrderNeedQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HOrderNeedQty"]);
                    omodel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    omodel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillNo"]);
                    omodel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillType"]);
                    omodel.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOInterID"]);
                    omodel.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HICMOBillNo"]);
                    omodel.HOrderCommitDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HOrderCommitDate"]);
                    omodel.HProcPlanInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcPlanInterID"]);
                    omodel.HProcPlanEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    omodel.HProcPlanBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HProcPlanBillNo"]);
                    omodel.HSeOrderBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodel.HSeOrderInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodel.HSeOrderEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSeOrderEntryID"]);

                    omodel.HRelationInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HRelationInterID"]);
                    omodel.HSplitPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HSplitPlanQty"]);
                    omodel.HSplitRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HSplitRelationQty"]);
                    omodel.HSplitNO = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSplitNO"]);
                    omodel.HLocked = ClsPub.isBool(ds.Tables[0].Rows[i]["HLocked"]);




                    // Rows are ordered by hinterid then hentryid, so DetailColl lists each
                    // header's entries in entry order.
                    DataSet ds2 = oCn.RunProcReturn("Select * from Sc_WorkBillAutoSortBillSub Where HInterID=" + omodel.HInterID.ToString()+ " order by hinterid,hentryid", "Sc_WorkBillAutoSortBillSub");
                    if (i == 0) DetailColl.Clear();
                    for (int n = 0; n < ds2.Tables[0].Rows.Count; n++)
                    {
                        ClsSc_WorkBillAutoSortBillSub osub = new ClsSc_WorkBillAutoSortBillSub();
                        osub.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[n]["HInterID"]);
                        osub.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[n]["HEntryID"]);
                        osub.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[n]["HCloseMan"]);
                        osub.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[n]["HCloseType"]);
                        osub.HRemark = ds2.Tables[0].Rows[n]["HRemark"].ToString().Trim();
                        osub.HLocked = ClsPub.isBool(ds2.Tables[0].Rows[n]["HLocked"]);
                        osub.HMasterDate = ClsPub.isDate(ds2.Tables[0].Rows[n]["HMasterDate"]);
                        osub.HDate = ClsPub.isDate(ds2.Tables[0].Rows[n]["HDate"]);
                        osub.HQty = ClsPub.isLong(ds2.Tables[0].Rows[n]["HQty"]);
                        osub.HTimes = ClsPub.isLong(ds2.Tables[0].Rows[n]["HTimes"]);
                        osub.HUseTimes = ClsPub.isLong(ds2.Tables[0].Rows[n]["HUseTimes"]);
                        osub.HStatusTag = ClsPub.isLong(ds2.Tables[0].Rows[n]["HStatusTag"]);
                        osub.HiForeColor = ClsPub.isLong(ds2.Tables[0].Rows[n]["HiForeColor"]);
                        osub.HiBackColor = ClsPub.isLong(ds2.Tables[0].Rows[n]["HiBackColor"]);
                        osub.HRelationInterID = ClsPub.isLong(ds2.Tables[0].Rows[n]["HRelationInterID"]);
                        DetailColl.Add(osub);
                    }

                    MainColl.Add(omodel);
                }


                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                // Rethrows after setting sReturn, so a caller that only checks the return value
                // never sees the failure.
                throw err;
            }
        }

        /// <summary>
        /// Loads a run in three steps. First, DISTINCT order-level columns go into MainColl. Next,
        /// the same view rows without DISTINCT, including HInterID and process fields, go into
        /// Main2Coll. Finally, every detail row for the relation ID is read in one query. Example:
        /// three headers with the same order-level values and different HProcID give one MainColl
        /// entry and three Main2Coll entries. Errors return false with the message in sReturn.
        /// </summary>
        public bool ShowBillByProc(long lngBillKey, ref string sReturn)
        {
            try
            {
                // FKFQty is aliased as HOrderNeedQty, so in both collections built here
                // HOrderNeedQty comes from FKFQty. HLocked, HRemark, HHangUp, Horderlev and
                // HWorkShopID are part of the DISTINCT, so two headers that differ in any of them
                // produce separate MainColl entries.
                DataSet ds = oCn.RunProcReturn("Select distinct hicmointerid,hicmobillno,hmaterid,hunitid,hplanqty,hprodtimes,HYX,hreadyqty,hplanbegindate,hplanenddate,hlastbegindate,hlastenddate "+
                    ",hseorderbillno,HOrderCommitDate,HSourceBillNo,HSourceBillType,HLocked,HRemark,HHangUp,Horderlev,FKFQty HOrderNeedQty" +
                    ",HWorkShopID from h_v_Sc_WorkBillAutoSortBillMain Where HDeleteMan='' and HRelationInterID=" + lngBillKey.ToString(), "h_v_Sc_WorkBillAutoSortBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                MainColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // HInterID, HProcID and HSourceID are not set on these distinct entries. Code
                    // that needs a concrete header must use Main2Coll instead.
                    ClsSc_WorkBillAutoSortBillMain omodel = new ClsSc_WorkBillAutoSortBillMain();
             
                    omodel.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();                 

                    omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    omodel.HYX = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HYX"]);
                    omodel.HReadyQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HReadyQty"]);
                    omodel.HPlanBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanBeginDate"]);
                    omodel.HPlanEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanEndDate"]);
                    omodel.HLastBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastBeginDate"]);
                    omodel.HLastEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastEndDate"]);
                    omodel.HPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPlanQty"]);
                    omodel.HProdTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HProdTimes"]);
                    omodel.HOrderNeedQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HOrderNeedQty"]);
                    omodel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillNo"]);
                    omodel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillType"]);
                    omodel.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HICMOBillNo"]);
                    omodel.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOInterID"]);
                    omodel.HOrderCommitDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HOrderCommitDate"]);
                    omodel.HSeOrderBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodel.HLocked = ClsPub.isBool(ds.Tables[0].Rows[i]["HLocked"]);
                    omodel.HHangUp = ClsPub.isBool(ds.Tables[0].Rows[i]["HHangUp"]);

                    omodel.Horderlev= ClsPub.isStrNull(ds.Tables[0].Rows[i]["Horderlev"]);

                    omodel.HWorkShopID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWorkShopID"]);
                    MainColl.Add(omodel);
                }


                // Same filter as the first query, so it normally finds rows whenever the first one
                // did. If it returns false here, MainColl has already been refilled while
                // Main2Coll and DetailColl still hold earlier data.
                ds = oCn.RunProcReturn("Select HProcPlanInterID,HProcPlanEntryID,HWorkQty,HProcID,HSourceID,hinterid,hicmointerid,hicmobillno,hmaterid,hunitid,hplanqty,hprodtimes,HYX,hreadyqty,hplanbegindate,hplanenddate,hlastbegindate,hlastenddate " +
                    ",hseorderbillno,HOrderCommitDate,HSourceBillNo,HSourceBillType,HLocked,HRemark,HHangUp,Horderlev,FKFQty HOrderNeedQty" +
                    ",HWorkShopID from h_v_Sc_WorkBillAutoSortBillMain Where HDeleteMan='' and HRelationInterID=" + lngBillKey.ToString(), "h_v_Sc_WorkBillAutoSortBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                Main2Coll.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsSc_WorkBillAutoSortBillMain omodel = new ClsSc_WorkBillAutoSortBillMain();
                    omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    omodel.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                                     
                    omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    omodel.HYX = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HYX"]);
                    omodel.HReadyQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HReadyQty"]);
                    omodel.HPlanBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanBeginDate"]);
                    omodel.HPlanEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanEndDate"]);
                    omodel.HLastBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastBeginDate"]);
                    omodel.HLastEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastEndDate"]);
                    omodel.HPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPlanQty"]);
                    omodel.HWorkQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HWorkQty"]);
                    omodel.HProdTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HProdTimes"]);               
                    omodel.HOrderNeedQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HOrderNeedQty"]);
                    
                    omodel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillNo"]);
                    omodel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillType"]);
                    omodel.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HICMOBillNo"]);
                    omodel.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOInterID"]);
                    omodel.HProcPlanInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcPlanInterID"]);
                    omodel.HProcPlanEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    omodel.HOrderCommitDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HOrderCommitDate"]);
                    omodel.HSeOrderBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodel.HLocked = ClsPub.isBool(ds.Tables[0].Rows[i]["HLocked"]);
                    omodel.HHangUp = ClsPub.isBool(ds.Tables[0].Rows[i]["HHangUp"]);
                    omodel.Horderlev = ClsPub.isStrNull(ds.Tables[0].Rows[i]["Horderlev"]);
                    omodel.HProcID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcID"]);
                    omodel.HSourceID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceID"]);
                    omodel.HWorkShopID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWorkShopID"]);
                    Main2Coll.Add(omodel);
                }

                // Reads all detail rows of the run in one query by relation ID rather than one per
                // header. The rows are ordered by HInterID and HEntryID so each header's entries
                // stay together. Unlike ShowBill, HBTimes and HETimes are loaded.
                DataSet ds2 = oCn.RunProcReturn("Select * from Sc_WorkBillAutoSortBillSub Where HRelationInterID=" + lngBillKey.ToString() + " order by HInterID,HEntryID ", "Sc_WorkBillAutoSortBillSub");
                // Cleared only after the detail query succeeds, so a failure here leaves the
                // previous detail rows in place.
                DetailColl.Clear();
                for (int n = 0; n < ds2.Tables[0].Rows.Count; n++)
                {
                    ClsSc_WorkBillAutoSortBillSub osub = new ClsSc_WorkBillAutoSortBillSub();
                    osub.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[n]["HInterID"]);
                    osub.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[n]["HEntryID"]);
                    osub.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[n]["HCloseMan"]);
                    osub.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[n]["HCloseType"]);
                    osub.HRemark = ds2.Tables[0].Rows[n]["HRemark"].ToString().Trim();
                    osub.HLocked = ClsPub.isBool(ds2.Tables[0].Rows[n]["HLocked"]);
                    osub.HMasterDate = ClsPub.isDate(ds2.Tables[0].Rows[n]["HMasterDate"]);
                    osub.HDate = ClsPub.isDate(ds2.Tables[0].Rows[n]["HDate"]);
                    osub.HBTimes = ClsPub.isDate(ds2.Tables[0].Rows[n]["HBTimes"]);
                    osub.HETimes = ClsPub.isDate(ds2.Tables[0].Rows[n]["HETimes"]);
                    osub.HQty = ClsPub.isLong(ds2.Tables[0].Rows[n]["HQty"]);
                    osub.HTimes = ClsPub.isLong(ds2.Tables[0].Rows[n]["HTimes"]);
                    osub.HUseTimes = ClsPub.isLong(ds2.Tables[0].Rows[n]["HUseTimes"]);
                    osub.HStatusTag = ClsPub.isLong(ds2.Tables[0].Rows[n]["HStatusTag"]);
                    osub.HiForeColor = ClsPub.isLong(ds2.Tables[0].Rows[n]["HiForeColor"]);
                    osub.HiBackColor = ClsPub.isLong(ds2.Tables[0].Rows[n]["HiBackColor"]);
                    osub.HRelationInterID = ClsPub.isLong(ds2.Tables[0].Rows[n]["HRelationInterID"]);
                    DetailColl.Add(osub);
                }


                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return false;
            }
        }

        /// <summary>
        /// Builds one MainColl entry per header row, without DISTINCT. HOrderNeedQty is read from
        /// the view's own HOrderNeedQty column instead of FKFQty. Each header's detail rows are
        /// fetched by HInterID and ordered by the detail table's HMakeDate. HWorkShopID, HProcID
        /// and HSourceID are not set.
        /// </summary>
        public bool ShowBillByProc_t(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select  HinterID,hicmointerid,hicmobillno,hmaterid,hunitid,hplanqty,hprodtimes,HYX,hreadyqty,hplanbegindate,hplanenddate,hlastbegindate,hlastenddate,horderneedqty " +
                    ",hseorderbillno,HOrderCommitDate,HSourceBillNo,HSourceBillType,HLocked,HRemark,HHangUp,Horderlev from h_v_Sc_WorkBillAutoSortBillMain Where HDeleteMan='' and HRelationInterID=" + lngBillKey.ToString(), "Sc_WorkBillAutoSortBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                MainColl.Clear();
                // Both lists are cleared before the loop. An exception partway through leaves them
                // holding only the headers and details read so far, and the method returns false.
                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsSc_WorkBillAutoSortBillMain omodel = new ClsSc_WorkBillAutoSortBillMain();
                    omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    omodel.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                     omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    omodel.HYX = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HYX"]);
                    omodel.HReadyQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HReadyQty"]);
                    omodel.HPlanBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanBeginDate"]);
                    omodel.HPlanEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanEndDate"]);
                    omodel.HLastBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastBeginDate"]);
                    omodel.HLastEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastEndDate"]);
                    omodel.HPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPlanQty"]);
                    omodel.HProdTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HProdTimes"]);
                    omodel.HOrderNeedQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HOrderNeedQty"]);
                    omodel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillNo"]);
                    omodel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillType"]);
                    omodel.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HICMOBillNo"]);
                    omodel.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOInterID"]);

                    omodel.HOrderCommitDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HOrderCommitDate"]);
                    omodel.HSeOrderBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodel.HLocked = ClsPub.isBool(ds.Tables[0].Rows[i]["HLocked"]);
                    omodel.HHangUp = ClsPub.isBool(ds.Tables[0].Rows[i]["HHangUp"]);
                    omodel.Horderlev = ClsPub.isStrNull(ds.Tables[0].Rows[i]["Horderlev"]);
                 

                    // Detail rows are sorted by HMakeDate, not by entry ID, so DetailColl follows
                    // creation order within each header.
                    DataSet ds2 = oCn.RunProcReturn("Select * from Sc_WorkBillAutoSortBillSub Where HInterID=" + omodel.HInterID.ToString() + " order by HMakeDate", "Sc_WorkBillAutoSortBillSub");
                    for (int n = 0; n < ds2.Tables[0].Rows.Count; n++)
                    {
                        ClsSc_WorkBillAutoSortBillSub osub = new ClsSc_WorkBillAutoSortBillSub();
                        osub.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[n]["HInterID"]);
                        osub.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[n]["HEntryID"]);
                        osub.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[n]["HCloseMan"]);
                        osub.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[n]["HCloseType"]);
                        osub.HRemark = ds2.Tables[0].Rows[n]["HRemark"].ToString().Trim();
                        osub.HLocked = ClsPub.isBool(ds2.Tables[0].Rows[n]["HLocked"]);
                        osub.HMasterDate = ClsPub.isDate(ds2.Tables[0].Rows[n]["HMasterDate"]);
                        osub.HDate = ClsPub.isDate(ds2.Tables[0].Rows[n]["HDate"]);
                        osub.HBTimes = ClsPub.isDate(ds2.Tables[0].Rows[n]["HBTimes"]);
                        osub.HETimes = ClsPub.isDate(ds2.Tables[0].Rows[n]["HETimes"]);
                        osub.HQty = ClsPub.isLong(ds2.Tables[0].Rows[n]["HQty"]);
                        osub.HTimes = ClsPub.isLong(ds2.Tables[0].Rows[n]["HTimes"]);
                        osub.HUseTimes = ClsPub.isLong(ds2.Tables[0].Rows[n]["HUseTimes"]);
                        osub.HStatusTag = ClsPub.isLong(ds2.Tables[0].Rows[n]["HStatusTag"]);
                        osub.HiForeColor = ClsPub.isLong(ds2.Tables[0].Rows[n]["HiForeColor"]);
                        osub.HiBackColor = ClsPub.isLong(ds2.Tables[0].Rows[n]["HiBackColor"]);
                        osub.HRelationInterID = ClsPub.isLong(ds2.Tables[0].Rows[n]["HRelationInterID"]);
                        DetailColl.Add(osub);
                    }

                    MainColl.Add(omodel);
                }


                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return false;
            }
        }

        /// <summary>
        /// Calls h_p_Sc_DeleteWorkAutoBillList with the current user, the department ID and the
        /// text of ClsPub.GetServerDate(0). The returned data set is ignored. Any exception gives
        /// false with no message, so the cause is lost to the caller.
        /// </summary>
        public bool DeleteBillUnlock(long sDeptID)// 清除排产单据
        {
            try
            {
                oCn.RunProcReturn("exec h_p_Sc_DeleteWorkAutoBillList  '"+SqlStr(ClsPub.CurUserName)+"'," + sDeptID.ToString()+",'"+ ClsPub.GetServerDate(0)+"'", "h_p_Sc_DeleteWorkAutoBillList");
                return true;
            }
            catch (Exception  )
            {
                return false;
            }

        }

        /// <summary>
        /// Returns the largest HRelationInterID among non-deleted headers of the department.
        /// Example: rows with 5 and 7 give 7. With no rows, isnull turns the NULL aggregate into 0.
        /// Errors also return 0, so 0 means either nothing found or a failed query.
        /// </summary>
        public long GetRelationInterIDByDept(long sDeptID)//获得本次派工对应ID
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select isnull(max(HRelationInterID),0) HRelationInterID  from Sc_WorkBillAutoSortBillMain Where HDeptID=" + sDeptID+ "  and Hdeleteman='' ", "Sc_WorkBillAutoSortBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                    return 0;
                else
                    return ClsPub.isLong(ds.Tables[0].Rows[0]["HRelationInterID"]);
            }
            catch (Exception )
            {
                return 0;
            }
        }

        /// <summary>
        /// Adds HMaker equal to the current user to the department filter. AddBill writes HMaker
        /// from ClsPub.CurUserName, so this finds the latest run inserted under the same user name.
        /// It returns 0 when nothing matches or on error.
        /// </summary>
        public long GetRelationInterIDByDeptUser(long sDeptID)//获得本次派工对应ID
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select isnull(max(HRelationInterID),0) HRelationInterID  from Sc_WorkBillAutoSortBillMain Where HDeptID=" + sDeptID+" and HMaker='"+SqlStr(ClsPub.CurUserName)+
                    "' and Hdeleteman='' ", "Sc_WorkBillAutoSortBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                    return 0;
                else
                    return ClsPub.isLong(ds.Tables[0].Rows[0]["HRelationInterID"]);
            }
            catch (Exception )
            {
                return 0;
            }
        }

        /// <summary>
        /// Runs h_p_Sc_SetSourceStockInQty for the ICMO and source IDs and copies RelationQty and
        /// SplitRelationQty from the first row into the ref parameters. It returns true only when a
        /// row came back. On no rows or an exception, both outputs are set to 0 and false is
        /// returned.
        /// </summary>
        public bool GetSourceRelationQty(long ICMOInterID,long sSourceID,ref float RelationQty,ref float SplitRelationQty)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("exec h_p_Sc_SetSourceStockInQty " + ICMOInterID.ToString()+","+sSourceID.ToString(), "xt_xtgnb");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    RelationQty = 0;
                    SplitRelationQty = 0;
                    return false;
                }
                else
                {
                    RelationQty =  ClsPub.isSingle( ds.Tables[0].Rows[0]["RelationQty"]);
                    SplitRelationQty = ClsPub.isSingle(ds.Tables[0].Rows[0]["SplitRelationQty"]);
                    return true;
                }
            }
            catch (Exception )
            {
                RelationQty = 0;
                SplitRelationQty = 0;
                return false;
            }

        }

        /// <summary>
        /// Returns HWorkQty from the first row of h_p_Sc_SetSourceWorkQty. It returns 0 both when
        /// the procedure gives no rows and when it fails, so a zero result does not tell these
        /// cases apart.
        /// </summary>
        public float GetSourceWorkQty(long sMaterID, long sProcID, long sSourceID)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("exec h_p_Sc_SetSourceWorkQty "+sMaterID.ToString()+"," + sProcID.ToString() +"," + sSourceID.ToString(), "xt_xtgnb");
                if (ds.Tables[0].Rows.Count == 0)
                    return 0;
                else
                    return ClsPub.isSingle(ds.Tables[0].Rows[0]["HWorkQty"]);
            }
            catch (Exception )
            {
                return 0;
            }

        }

        /// <summary>
        /// Passing the extra bool, whatever its value, selects this overload and with it the
        /// h_p_Sc_SetSourceWorkQty_New procedure. Empty results and errors both give 0.
        /// </summary>
        public float GetSourceWorkQty(long sMaterID, long sProcID, long sSourceID,bool IsNew)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("exec h_p_Sc_SetSourceWorkQty_New " + sMaterID.ToString() + "," + sProcID.ToString() + "," + sSourceID.ToString(), "xt_xtgnb");
                if (ds.Tables[0].Rows.Count == 0)
                    return 0;
                else
                    return ClsPub.isSingle(ds.Tables[0].Rows[0]["HWorkQty"]);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Reads HWorkQty from the first row of h_p_Sc_SetLineSourceWorkQty_New. No rows or an
        /// exception yield 0, as in the other quantity readers.
        /// </summary>
        public float GetLineSourceWorkQty(long sMaterID, long sProcID, long sSourceID, bool IsNew)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("exec h_p_Sc_SetLineSourceWorkQty_New " + sMaterID.ToString() + "," + sProcID.ToString() + "," + sSourceID.ToString(), "xt_xtgnb");
                if (ds.Tables[0].Rows.Count == 0)
                    return 0;
                else
                    return ClsPub.isSingle(ds.Tables[0].Rows[0]["HWorkQty"]);
            }
            catch (Exception)
            {
                return 0;
            }
        }


        /// <summary>
        /// Runs h_p_Sc_SetICMOStatus_ReadyMater in its own transaction, passing the date in
        /// culture-dependent short form and the current user. On failure it rolls back, puts the
        /// message in sReturn and returns false without rethrowing. Because it opens its own
        /// transaction, it should not be called while AddBill's transaction is open.
        /// </summary>
        public bool Sub_SetStatusByInfo(long lSourceID, long lSourceInterID, DateTime dDate, long HStatus, ref string sReturn)    //资源预约
        {
            try
            {
                oCn.BeginTran();
             
                oCn.RunProc("exec h_p_Sc_SetICMOStatus_ReadyMater " + lSourceID.ToString() + "," + lSourceInterID.ToString() +",'"+
                    dDate.ToShortDateString()+"',"+HStatus.ToString()+",'"+SqlStr(ClsPub.CurUserName)+"'");

                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                oCn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Follows the same pattern as Sub_SetStatusByInfo but calls
        /// h_p_Sc_SetICMOStatus_ReadyStart, inside its own transaction. Errors are rolled back,
        /// reported in sReturn and returned as false.
        /// </summary>
        public bool Sub_SetStartByInfo(long lSourceID, long lSourceInterID, DateTime dDate, long HStatus, ref string sReturn)    //资源开工
        {
            try
            {
               
                oCn.BeginTran();
              
                   
                oCn.RunProc("exec h_p_Sc_SetICMOStatus_ReadyStart " + lSourceID.ToString() + "," + lSourceInterID.ToString() +",'"+ 
                dDate.ToShortDateString()+"',"+HStatus.ToString()+",'"+SqlStr(ClsPub.CurUserName)+"'");
                
                oCn.Commit();
                return  true;
    
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                oCn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Returns false without updating anything when no header row has this ICMO ID. Otherwise
        /// it sets HHangUp to 1 on every such row, with no HDeleteMan filter and no transaction.
        /// Errors are swallowed and return false.
        /// </summary>
        public bool SetICMOBill_HangUp(long HICMOInterID)//挂起
        {

            try
            {
                DataSet ds = oCn.RunProcReturn("Select  * from Sc_WorkBillAutoSortBillMain Where  hicmointerid=" + HICMOInterID.ToString(), "Sc_WorkBillAutoSortBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

               
                    // Updates all headers of the ICMO across every run, not only the run currently
                    // loaded.
                    oCn.RunProcReturn("update Sc_WorkBillAutoSortBillMain set HHangUp=1 Where  hicmointerid=" + HICMOInterID.ToString(), "Sc_WorkBillAutoSortBillMain");

                return true;

            }
            catch (Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// Proceeds only when at least one header of the ICMO already has HHangUp = 1, so calling
        /// it on an order that was never hung up returns false. When it proceeds, it clears the
        /// flag on every header with that ICMO ID.
        /// </summary>
        public bool SetICMOBill_UnHangUp(long HICMOInterID)//取消挂起
        {

            try
            {
                DataSet ds = oCn.RunProcReturn("Select  * from Sc_WorkBillAutoSortBillMain Where HHangUp=1 and hicmointerid=" + HICMOInterID.ToString(), "Sc_WorkBillAutoSortBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }


                    // Sets HHangUp to 0 on every row of the ICMO, including rows that were not
                    // hung up. Any exception returns false.
                    oCn.RunProcReturn("update Sc_WorkBillAutoSortBillMain set HHangUp=0 Where  hicmointerid=" + HICMOInterID.ToString(), "Sc_WorkBillAutoSortBillMain");

                return true;

            }
            catch (Exception )
            {
                return false;
            }
        }
    }
}
