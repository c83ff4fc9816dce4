/*
 * Loads one group payroll settlement bill from three tables that share the key HInterID: a header,
 * its line details and its per-employee details. The constructor sets the table names, report
 * title and type codes that the ClsXt_BaseBill base works with. ShowBill reads the header first
 * and stops if it is absent. It then rebuilds DetailColl and DetailEmpColl from the two detail
 * tables. After a true return, callers read omodel and both lists, and each later successful call
 * overwrites all three.
 */
namespace DAL
{
    using Model;
    using Pub_Class;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Runtime.CompilerServices;
    using SQLHelper;
    using DBUtility;

    /// <summary>
    /// Holds one bill in memory: omodel for the header row, DetailColl for line rows and
    /// DetailEmpColl for employee rows. Only ShowBill fills them here.
    /// </summary>
    public class ClsPay_GroupBalBill: ClsXt_BaseBill
    {
        /// <summary>
        /// One entry per Pay_GroupBalBillEmp row of the loaded bill. ShowBill clears and refills
        /// it, so it never mixes rows from two bills.
        /// </summary>
        public List<ClsPay_GroupBalBillEmp> DetailEmpColl = new List<ClsPay_GroupBalBillEmp>();
        /// <summary>
        /// One entry per Pay_GroupBalBillSub row of the loaded bill. Like DetailEmpColl, ShowBill
        /// clears it before refilling.
        /// </summary>
        public List<ClsPay_GroupBalBillSub> DetailColl = new List<ClsPay_GroupBalBillSub>();
        /// <summary>
        /// Header of the loaded bill. ShowBill overwrites the fields it reads but does not reset
        /// the object first.
        /// </summary>
        public ClsPay_GroupBalBillMain omodel = new ClsPay_GroupBalBillMain();

        /// <summary>
        /// MvarItemKey names the header table and the Sub keys name the detail tables, matching the
        /// tables ShowBill queries. The two unused Sub slots are set to empty strings.
        /// </summary>
        public ClsPay_GroupBalBill()
        {
            this.MvarItemKeySub = "Pay_GroupBalBillSub";
            this.MvarItemKeySub2 = "Pay_GroupBalBillEmp";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Pay_GroupBalBillMain";
            this.MvarReportTitle = "工资结算单（班组）";
            this.BillType = "2202";
            this.HBillSubType = "2202";
        }

        /// <summary>
        /// Finalizer that drops the DetailColl reference; it runs only when the garbage collector
        /// finalizes the object.
        /// </summary>
        ~ClsPay_GroupBalBill()
        {
            this.DetailColl = null;
        }

        /// <summary>
        /// Reads the bill with key lngBillKey through three queries on oCn. If no header row
        /// exists, it returns false with a message in sReturn and leaves omodel and both lists as
        /// they were. Otherwise it fills everything and returns true. Errors put the exception
        /// message in sReturn and are rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long, so its ToString text is put into the WHERE clause without
                // quotes.
                DataSet set = oCn.RunProcReturn("Select * from Pay_GroupBalBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_GroupBalBillMain");
                // Returning here means the detail queries never run, so a missing header never
                // clears lists from an earlier load.
                if (set.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only row 0 is read. Any further rows with the same HInterID are ignored.
                this.omodel.HYear = ClsPub.isLong(set.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(set.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(set.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(set.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(set.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(set.Tables[0].Rows[0]["HDate"]);
                // Fields read with ToString().Trim() get an empty string for DBNull, because
                // DBNull.ToString returns an empty string. The dates in this block stay as text
                // rather than DateTime.
                this.omodel.HBillNo = set.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(set.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(set.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(set.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(set.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = set.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBackDate = set.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = set.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = set.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = set.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = set.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = set.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = set.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = set.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = set.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = set.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = ClsPub.isBool(set.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = set.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = set.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                this.omodel.HGroupID = ClsPub.isLong(set.Tables[0].Rows[0]["HGroupID"]);
                this.omodel.HDeptID = ClsPub.isLong(set.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HPayType = ClsPub.isLong(set.Tables[0].Rows[0]["HPayType"]);
                this.omodel.HOtherSubsidy = ClsPub.isDoule(set.Tables[0].Rows[0]["HOtherSubsidy"]);
                this.omodel.HOtherDeduct = ClsPub.isDoule(set.Tables[0].Rows[0]["HOtherDeduct"]);
                this.omodel.HSumMoney = ClsPub.isDoule(set.Tables[0].Rows[0]["HSumMoney"]);
                this.omodel.HPayMoney = ClsPub.isDoule(set.Tables[0].Rows[0]["HPayMoney"]);
                this.omodel.HExplanation = ClsPub.isStrNull(set.Tables[0].Rows[0]["HExplanation"]);
                this.omodel.HInnerBillNo = ClsPub.isStrNull(set.Tables[0].Rows[0]["HInnerBillNo"]);

                // Reuses the header DataSet variable; the header values were already copied into
                // omodel above.
                set = oCn.RunProcReturn("Select * from Pay_GroupBalBillSub Where HInterID=" + lngBillKey.ToString(), "Pay_GroupBalBillSub");
                // Clearing first makes a second ShowBill call replace the lines instead of
                // appending to them.
                this.DetailColl.Clear();
                // Each returned row becomes one item, in the order the database returns them; the
                // query has no ORDER BY.
                for (int i = 0; i < set.Tables[0].Rows.Count; i++)
                {
                    ClsPay_GroupBalBillSub item = new ClsPay_GroupBalBillSub();
                    item.HInterID = ClsPub.isLong(set.Tables[0].Rows[i]["HInterID"]);
                    item.HEntryID = ClsPub.isLong(set.Tables[0].Rows[i]["HEntryID"]);
                    item.HSourceInterID = ClsPub.isLong(set.Tables[0].Rows[i]["HSourceInterID"]);
                    item.HSourceEntryID = ClsPub.isLong(set.Tables[0].Rows[i]["HSourceEntryID"]);
                    item.HSourceBillType = set.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    item.HSourceBillNo = set.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    item.HRelationQty = ClsPub.isDoule(set.Tables[0].Rows[i]["HRelationQty"]);
                    item.HRelationMoney = ClsPub.isDoule(set.Tables[0].Rows[i]["HRelationMoney"]);
                    item.HCloseMan = ClsPub.isStrNull(set.Tables[0].Rows[i]["HCloseMan"]);
                    item.HCloseType = ClsPub.isBool(set.Tables[0].Rows[i]["HCloseType"]);
                    item.HEntryCloseDate = ClsPub.isDate(set.Tables[0].Rows[i]["HEntryCloseDate"]);
                    item.HRemark = set.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    item.HMaterID = ClsPub.isLong(set.Tables[0].Rows[i]["HMaterID"]);
                    item.HUnitID = ClsPub.isLong(set.Tables[0].Rows[i]["HUnitID"]);
                    item.HProcID = ClsPub.isLong(set.Tables[0].Rows[i]["HProcID"]);
                    item.HSourceID = ClsPub.isLong(set.Tables[0].Rows[i]["HSourceID"]);
                    item.HTimes = ClsPub.isDoule(set.Tables[0].Rows[i]["HTimes"]);
                    item.HQty = ClsPub.isDoule(set.Tables[0].Rows[i]["HQty"]);
                    item.HPrice = ClsPub.isDoule(set.Tables[0].Rows[i]["HPrice"]);
                    item.HMoney = ClsPub.isDoule(set.Tables[0].Rows[i]["HMoney"]);
                    item.HICMOInterID = ClsPub.isLong(set.Tables[0].Rows[i]["HICMOInterID"]);
                    item.HICMOBillNo = ClsPub.isStrNull(set.Tables[0].Rows[i]["HICMOBillNo"]);
                    item.HProcReportInterID = ClsPub.isLong(set.Tables[0].Rows[i]["HProcReportInterID"]);
                    item.HProcReportEntryID = ClsPub.isLong(set.Tables[0].Rows[i]["HProcReportEntryID"]);
                    item.HProcReportBillNo = ClsPub.isStrNull(set.Tables[0].Rows[i]["HProcReportBillNo"]);
                    item.HProcPlanInterID = ClsPub.isLong(set.Tables[0].Rows[i]["HProcPlanInterID"]);
                    item.HProcPlanEntryID = ClsPub.isLong(set.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    item.HProcPlanBillNo = ClsPub.isStrNull(set.Tables[0].Rows[i]["HProcPlanBillNo"]);
                    item.HSqty = ClsPub.isDoule(set.Tables[0].Rows[i]["HSqty"]);
                    this.DetailColl.Add(item);
                }

                // This empty DataSet is replaced straight away by the query result on the next
                // line.
                DataSet set2 = new DataSet();
                set2 = oCn.RunProcReturn("Select * from Pay_GroupBalBillEmp Where HInterID=" + lngBillKey.ToString(), "Pay_GroupBalBillMain");
                // Cleared for the same reason as DetailColl, so reloading gives exactly the
                // employee rows of this bill.
                this.DetailEmpColl.Clear();
                for (int i = 0; i < set2.Tables[0].Rows.Count; i++)
                {
                    ClsPay_GroupBalBillEmp p = new ClsPay_GroupBalBillEmp();
                    p.HInterID = ClsPub.isLong(set2.Tables[0].Rows[i]["HInterID"]);
                    p.HEntryID = ClsPub.isLong(set2.Tables[0].Rows[i]["HEntryID"]);
                    p.HSourceInterID = ClsPub.isLong(set2.Tables[0].Rows[i]["HSourceInterID"]);
                    p.HSourceEntryID = ClsPub.isLong(set2.Tables[0].Rows[i]["HSourceEntryID"]);
                    p.HSourceBillType = set2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    p.HSourceBillNo = set2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    p.HRelationQty = ClsPub.isDoule(set2.Tables[0].Rows[i]["HRelationQty"]);
                    p.HRelationMoney = ClsPub.isDoule(set2.Tables[0].Rows[i]["HRelationMoney"]);
                    p.HCloseMan = ClsPub.isStrNull(set2.Tables[0].Rows[i]["HCloseMan"]);
                    p.HCloseType = ClsPub.isBool(set2.Tables[0].Rows[i]["HCloseType"]);
                    p.HEntryCloseDate = ClsPub.isDate(set2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    p.HRemark = set2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    p.HEmpID = ClsPub.isLong(set2.Tables[0].Rows[i]["HEmpID"]);
                    p.HCTPrjID = ClsPub.isLong(set2.Tables[0].Rows[i]["HCTPrjID"]);
                    // HEmpRate is copied as stored. Nothing here checks it against the other
                    // employees of the bill.
                    p.HEmpRate = ClsPub.isDoule(set2.Tables[0].Rows[i]["HEmpRate"]);
                    p.HBaseTimes = ClsPub.isDoule(set2.Tables[0].Rows[i]["HBaseTimes"]);
                    p.HOverTimes = ClsPub.isDoule(set2.Tables[0].Rows[i]["HOverTimes"]);
                    p.HLeaveTimes = ClsPub.isDoule(set2.Tables[0].Rows[i]["HLeaveTimes"]);
                    p.HBaseDays = ClsPub.isDoule(set2.Tables[0].Rows[i]["HBaseDays"]);
                    p.HOverDays = ClsPub.isDoule(set2.Tables[0].Rows[i]["HOverDays"]);
                    p.HLeaveDays = ClsPub.isDoule(set2.Tables[0].Rows[i]["HLeaveDays"]);
                    p.HMoney = ClsPub.isDoule(set2.Tables[0].Rows[i]["HMoney"]);
                    p.HOtherSubsidy = ClsPub.isDoule(set2.Tables[0].Rows[i]["HOtherSubsidy"]);
                    p.HOtherDeduct = ClsPub.isDoule(set2.Tables[0].Rows[i]["HOtherDeduct"]);
                    // HIsPay and HAvgFlag go through the same isBool conversion as HCloseType.
                    p.HIsPay = ClsPub.isBool(set2.Tables[0].Rows[i]["HIsPay"]);
                    p.HAvgFlag = ClsPub.isBool(set2.Tables[0].Rows[i]["HAvgFlag"]);
                    this.DetailEmpColl.Add(p);
                }
                // sReturn is set only after both detail lists are complete, so a success message
                // means all three reads finished.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception exception)
            {
                // The message goes into sReturn before the rethrow so a caller that catches the
                // exception can still read it. The bare throw keeps the original stack trace.
                sReturn = exception.Message;
                throw;
            }
        }
    }
}
