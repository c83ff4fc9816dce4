/*
 * Holds a process plan as a header type and a body type, both plain auto-property bags with no
 * behavior. Both declare HInterID and the HICMOBillNo/HICMOInterID pair, but no link between them
 * is enforced here. Matching body rows to a header is left to the code that fills them. Unassigned
 * fields keep their type defaults, so DateTime fields read as DateTime.MinValue and quantities as
 * zero.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_ProcessPlanMain  工序计划单 表头
    /// </summary>
    public class ClsSc_ProcessPlanMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public int HBillStatus { get; set; }
        public string HBillSubType { get; set; }
        public string HBillType { get; set; }
        public string HCheckDate { get; set; }
        public long HCheckItemNextID { get; set; }
        public long HCheckItemNowID { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HExplanation { get; set; }
        public string HICMOBillNo { get; set; }
        public long HICMOInterID { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        /// <summary>
        /// Material and unit are each stored twice, once as a numeric id and once as a number
        /// string. These are independent properties, so setting HMaterID does not update
        /// HMaterNumber, and setting HUnitID does not update HUnitNumber.
        /// </summary>
        public long HMaterID { get; set; }
        public string HMaterNumber { get; set; }
        public long HPeriod { get; set; }
        /// <summary>
        /// No check ties HPlanBeginDate to HPlanEndDate, so an end earlier than the begin is stored
        /// as given.
        /// </summary>
        public DateTime HPlanBeginDate { get; set; }
        public DateTime HPlanEndDate { get; set; }
        /// <summary>
        /// HPlanQty is a double, so sums of quantities carry binary rounding; for example 0.1 + 0.2
        /// gives 0.30000000000000004, and totals should be compared with a tolerance.
        /// </summary>
        public double HPlanQty { get; set; }
        public string HRemark { get; set; }
        public long HUnitID { get; set; }
        public string HUnitNumber { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSc_ProcessPlanSub  工序计划单 表体
    /// </summary>
    public class ClsSc_ProcessPlanSub
    {
        #region Model

        public double HBeginDayQty { get; set; }
        public double HBeginFixQty { get; set; }
        public string HBillNo { get; set; }
        public long HCenterID { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        /// <summary>
        /// Department, group, worker and process each follow the same id-plus-number pattern, with
        /// no syncing between the two fields of a pair.
        /// </summary>
        public long HDeptID { get; set; }
        public string HDeptNumber { get; set; }
        public long HEntryID { get; set; }
        public double HFixWorkDays { get; set; }
        public long HGroupID { get; set; }
        public string HGroupNumber { get; set; }
        public string HICMOBillNo { get; set; }
        public long HICMOInterID { get; set; }
        public long HInterID { get; set; }
        public double HMoveTime { get; set; }
        public DateTime HPlanBeginDate { get; set; }
        public DateTime HPlanEndDate { get; set; }
        public double HPlanWorkTimes { get; set; }
        public long HProcID { get; set; }
        public long HProcNo { get; set; }
        public string HProcNumber { get; set; }
        public double HQty { get; set; }
        public double HQueueTime { get; set; }
        /// <summary>
        /// HReadyTime and HReadyTimes are two separate doubles; writing one does not change the
        /// other.
        /// </summary>
        public double HReadyTime { get; set; }
        public double HReadyTimes { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSeOrderBillNo { get; set; }
        public long HSeOrderEntryID { get; set; }
        public long HSeOrderInterID { get; set; }
        /// <summary>
        /// The source reference is split across bill number, bill type, source id, entry id and
        /// header id. All five are set independently.
        /// </summary>
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceID { get; set; }
        public long HSourceInterID { get; set; }
        public string HTimeUnit { get; set; }
        public double HTrunWorkDays { get; set; }
        public string HWorkRemark { get; set; }
        public long HWorkerID { get; set; }
        public string HWorkerNumber { get; set; }
        public double HWorkingQty { get; set; }

        #endregion Model
    }
}
