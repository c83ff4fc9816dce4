/*
 * Declares four data classes for the production task bill. There is a header, a second header
 * shape tagged _K3 with a smaller set of fields, a status row for a temporary table, and an entry
 * class that has no properties at all. None of them has methods, so every value is stored exactly
 * as assigned, with no checks or conversions.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_ICMOBillMain  生产任务单 表头
    /// </summary>
    public class ClsSc_ICMOBillMain
    {
        #region Model

        /// <summary>
        /// The audit stamps are strings, while HDate, the begin and end dates and the plan dates
        /// are DateTime, so only the strings can hold null.
        /// </summary>
        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public DateTime HBeginDate { get; set; }
        public string HBillNo { get; set; }
        public long HBomID { get; set; }
        public string HBomNumber { get; set; }
        /// <summary>
        /// Several references come in pairs of a long ID and a string number, as for centre,
        /// customer, department, employee, material and unit. The two halves of a pair are set
        /// separately, and nothing keeps them consistent.
        /// </summary>
        public long HCenterID { get; set; }
        public string HCenterNumber { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public long HCusID { get; set; }
        public string HCusNumber { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public string HDeptNumber { get; set; }
        public long HEmpID { get; set; }
        public string HEmpNumber { get; set; }
        public DateTime HEndDate { get; set; }
        public long HInterID { get; set; }
        public int HLevNum { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public string HMaterNumber { get; set; }
        public long HPeriod { get; set; }
        public DateTime HPlanBeginDate { get; set; }
        public DateTime HPlanEndDate { get; set; }
        /// <summary>
        /// HPlanQty is a double but HReadyQty is a long. A fractional ready quantity such as 2.5
        /// needs an explicit cast to fit, and that cast gives 2.
        /// </summary>
        public double HPlanQty { get; set; }
        public long HReadyQty { get; set; }
        public string HRemark { get; set; }
        public long HRoutingInterID { get; set; }
        public string HSeOrderBillNo { get; set; }
        public long HSeOrderEntryID { get; set; }
        public long HSeOrderInterID { get; set; }
        public long HUnitID { get; set; }
        public string HUnitNumber { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        /// <summary>
        /// HYear and HPeriod are longs with no range check, so any long value is accepted.
        /// </summary>
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSc_ICMOBillMain_K3  生产任务单 表头
    /// </summary>
    public class ClsSc_ICMOBillMain_K3
    {
        #region Model

        /// <summary>
        /// This _K3 header shares names such as HInterID, HBillNo and HPlanQty with the header
        /// above. It keeps only HMaker and HMakeDate from the audit strings and adds batch, stock
        /// type and cost-object fields. The two are unrelated types, so copying between them has to
        /// go field by field.
        /// </summary>
        public string HBatchNo { get; set; }
        public string HBillNo { get; set; }
        public string HBillType { get; set; }
        public long HBillerID { get; set; }
        public long HBomID { get; set; }
        public long HCostObjID { get; set; }
        public long HCusID { get; set; }
        public DateTime HDate { get; set; }
        public long HDeptID { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public DateTime HPlanBeginDate { get; set; }
        public DateTime HPlanEndDate { get; set; }
        public double HPlanQty { get; set; }
        public string HRemark { get; set; }
        public long HRoutingInterID { get; set; }
        public string HSeOrderBillNo { get; set; }
        public long HSeOrderEntryID { get; set; }
        public long HSeOrderInterID { get; set; }
        public string HStockType { get; set; }
        public string HType { get; set; }
        public long HUnitID { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSc_ICMOBillStatus_Tmp  生产状态临时表
    /// </summary>
    public class ClsSc_ICMOBillStatus_Tmp
    {
        #region Model

        /// <summary>
        /// The quantities in this status row are doubles. HCurQualityFlag, HCurWorkFlag and
        /// HFinishFlag are bools that all default to false.
        /// </summary>
        public double HBadQty { get; set; }
        public DateTime HBeginDate { get; set; }
        public string HBillType { get; set; }
        public bool HCurQualityFlag { get; set; }
        public bool HCurWorkFlag { get; set; }
        public DateTime HDate { get; set; }
        public double HDateFinishQty { get; set; }
        public double HDatePlanQty { get; set; }
        public DateTime HEndDate { get; set; }
        public bool HFinishFlag { get; set; }
        public string HICMOBillNo { get; set; }
        public long HICMOInterID { get; set; }
        public long HICMOStatus { get; set; }
        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        public string HMaterNumber { get; set; }
        public long HPeriod { get; set; }
        public double HPlanQty { get; set; }
        public long HRelationInterID { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceID { get; set; }
        public long HSourceInterID { get; set; }
        public string HSourceNumber { get; set; }
        /// <summary>
        /// HSplitPlanQty and HSplitRelationQty are doubles, so sums can carry binary rounding; for
        /// example, 0.1 + 0.2 gives 0.30000000000000004.
        /// </summary>
        public string HSplitNO { get; set; }
        public double HSplitPlanQty { get; set; }
        public double HSplitRelationQty { get; set; }
        public long HSumTimes { get; set; }
        public double HUnitBadQty { get; set; }
        public double HUnitFinishQty { get; set; }
        public long HUnitID { get; set; }
        public string HUnitNumber { get; set; }
        public double HWasterQty { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSc_ICMOBillSub  生产任务单 表体
    /// </summary>
    public class ClsSc_ICMOBillSub
    {
        #region Model


        #endregion Model
    }
}
