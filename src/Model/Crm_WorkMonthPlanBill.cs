/*
 * Holds a monthly task plan. The header has the department and employee, each as a long id and a
 * string number, check-flow fields and the lifecycle name-and-date pairs. Each entry row schedules
 * one work item for a customer and contact, with dates, an address, a level and a source-bill
 * back-reference. Header and entries share HInterID, and each entry adds HEntryID and can be
 * closed on its own through HCloseType, HCloseMan and HEntryCloseDate.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCrm_WorkMonthPlanBillMain  月度任务单 表头
    /// </summary>
    public class ClsCrm_WorkMonthPlanBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        /// <summary>
        /// HBillStatus is an int that defaults to 0, and no list of valid values is declared with
        /// it.
        /// </summary>
        public int HBillStatus { get; set; }
        public string HBillSubType { get; set; }
        public string HBillType { get; set; }
        public string HCheckDate { get; set; }
        public long HCheckFlowID { get; set; }
        public long HCheckItemNextID { get; set; }
        public long HCheckItemNowID { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public string HDeptNumber { get; set; }
        public long HEmpID { get; set; }
        public string HEmpNumber { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCrm_WorkMonthPlanBillSub  月度任务单 表体
    /// </summary>
    public class ClsCrm_WorkMonthPlanBillSub
    {
        #region Model

        public string HAddr { get; set; }
        /// <summary>
        /// The entry's HBeginDate, HEndDate and HEntryCloseDate are strings, so a row with no dates
        /// reads null for each, and comparing a begin date with an end date needs both parsed
        /// first.
        /// </summary>
        public string HBeginDate { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public long HCusID { get; set; }
        public string HEndDate { get; set; }
        public string HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public string HItemNote { get; set; }
        public string HLev { get; set; }
        public long HLinkManID { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HWorkItemID { get; set; }

        #endregion Model
    }
}
