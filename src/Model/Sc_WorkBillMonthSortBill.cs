/*
 * Holds a master production plan forecast as a header type and a body type made only of
 * auto-properties, with no methods or checks. The header keeps plan, order, process-plan, source
 * and split quantities side by side. The body holds timed rows that share the HInterID and
 * HRelationInterID names with the header. Nothing here computes one field from another, so every
 * quantity, date and flag is exactly what the caller last assigned, or its type default.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_WorkBillMonthSortBillMain  主生产计划预测 表头
    /// </summary>
    public class ClsSc_WorkBillMonthSortBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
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
        public long HGroupID { get; set; }
        public string HGroupNumber { get; set; }
        /// <summary>
        /// HHangUp, HKTQ and HLocked are independent flags that start false. No property here
        /// blocks edits when HLocked is true.
        /// </summary>
        public bool HHangUp { get; set; }
        public string HICMOBillNo { get; set; }
        public long HICMOInterID { get; set; }
        public long HICMOStatus { get; set; }
        public long HInterID { get; set; }
        public bool HKTQ { get; set; }
        /// <summary>
        /// Two date ranges are held, HLastBeginDate/HLastEndDate and HPlanBeginDate/HPlanEndDate,
        /// each as DateTime. Neither range is ordered or compared here.
        /// </summary>
        public DateTime HLastBeginDate { get; set; }
        public DateTime HLastEndDate { get; set; }
        public bool HLocked { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public string HMaterNumber { get; set; }
        public DateTime HOrderCommitDate { get; set; }
        public double HOrderNeedQty { get; set; }
        public long HPeriod { get; set; }
        public DateTime HPlanBeginDate { get; set; }
        public DateTime HPlanEndDate { get; set; }
        public double HPlanQty { get; set; }
        public long HProcID { get; set; }
        public string HProcPlanBillNo { get; set; }
        public long HProcPlanEntryID { get; set; }
        public long HProcPlanInterID { get; set; }
        public double HProdTimes { get; set; }
        public double HReadyQty { get; set; }
        public double HReadyTimes { get; set; }
        public long HRelationInterID { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSeOrderBillNo { get; set; }
        public long HSeOrderEntryID { get; set; }
        public long HSeOrderInterID { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceID { get; set; }
        public long HSourceInterID { get; set; }
        public string HSourceNumber { get; set; }
        public double HSourceQty { get; set; }
        /// <summary>
        /// HSplitNO, HSplitPlanQty and HSplitRelationQty are stored apart from HPlanQty and
        /// HRelationQty. Recording a split does not reduce the main quantities unless a caller does
        /// it.
        /// </summary>
        public string HSplitNO { get; set; }
        public double HSplitPlanQty { get; set; }
        public double HSplitRelationQty { get; set; }
        public long HUnitID { get; set; }
        public string HUnitNumber { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public double HWorkQty { get; set; }
        public double HWorkTimes { get; set; }
        public long HWorkerID { get; set; }
        public string HWorkerNumber { get; set; }
        public long HYX { get; set; }
        public long HYear { get; set; }
        public string Horderlev { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSc_WorkBillMonthSortBillSub  主生产计划预测 表体
    /// </summary>
    public class ClsSc_WorkBillMonthSortBillSub
    {
        #region Model

        /// <summary>
        /// HBTimes and HETimes are DateTime values, while HTimes and HUseTimes are long values;
        /// nothing here converts between the two kinds.
        /// </summary>
        public DateTime HBTimes { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public DateTime HDate { get; set; }
        public DateTime HETimes { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public bool HLocked { get; set; }
        public DateTime HMasterDate { get; set; }
        /// <summary>
        /// Unlike the header's double quantities, HQty here is a long. Assigning a double needs an
        /// explicit cast that truncates, for example (long)2.7 gives 2.
        /// </summary>
        public long HQty { get; set; }
        public long HRelationInterID { get; set; }
        public string HRemark { get; set; }
        public long HStatusTag { get; set; }
        public long HTimes { get; set; }
        public long HUseTimes { get; set; }
        /// <summary>
        /// HiBackColor and HiForeColor are held as long values, with no conversion to any color
        /// type here.
        /// </summary>
        public long HiBackColor { get; set; }
        public long HiForeColor { get; set; }

        #endregion Model
    }
}
