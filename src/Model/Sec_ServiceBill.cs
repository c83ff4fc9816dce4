/*
 * Holds a service record as one header type and three body types, all plain auto-property bags
 * with no methods, inheritance or validation. ClsSec_ServiceBillEmp declares every field of
 * ClsSec_ServiceBillSub plus HArea, HEmpID, HMaintainID and HManagerFlag. The two are unrelated
 * types, so a field added to one is not seen in the other, and copying between them goes field by
 * field. ClsSec_ServiceBillSub1 keeps only close, relation and source fields plus HMaintainID. The
 * body types declare both HInterID and HEntryID, the header only HInterID, and matching them is
 * left to callers.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSec_ServiceBillEmp  服务单
    /// </summary>
    public class ClsSec_ServiceBillEmp
    {
        #region Model

        public string HArea { get; set; }
        /// <summary>
        /// HBackMaterID and HBackBatchNo form a second material-and-batch pair beside HMaterID and
        /// HBatchNo, and both pairs are set independently.
        /// </summary>
        public string HBackBatchNo { get; set; }
        public long HBackMaterID { get; set; }
        public string HBarCode { get; set; }
        public string HBatchNo { get; set; }
        public string HCloseMan { get; set; }
        /// <summary>
        /// HCloseMan/HCloseType and HCloseManL/HCloseTypeL are two separate close markers. Setting
        /// one pair leaves the other at its own value, which is null and false by default.
        /// </summary>
        public string HCloseManL { get; set; }
        public bool HCloseType { get; set; }
        public bool HCloseTypeL { get; set; }
        public long HEmpID { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HExpenseStatusID { get; set; }
        public long HInterID { get; set; }
        public long HMaintainID { get; set; }
        public string HManagerFlag { get; set; }
        public long HMaterID { get; set; }
        /// <summary>
        /// HMoney is not computed from HPrice and HQty. With HPrice 2.5 and HQty 4, HMoney stays 0
        /// until a caller assigns 10.
        /// </summary>
        public double HMoney { get; set; }
        public double HPrice { get; set; }
        public double HQty { get; set; }
        /// <summary>
        /// HQty, HQtyBack and HQtyMust are independent doubles; nothing here keeps HQtyBack at or
        /// below HQty.
        /// </summary>
        public double HQtyBack { get; set; }
        public double HQtyMust { get; set; }
        public double HRelMoney { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public double HRelationQtyL { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HUnitID { get; set; }
        public long HWHID { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSec_ServiceBillMain  服务单 表头
    /// </summary>
    public class ClsSec_ServiceBillMain
    {
        #region Model

        public string HAddress { get; set; }
        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBarCode { get; set; }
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
        public bool HCloseType { get; set; }
        public string HCusAdvice { get; set; }
        public long HCusID { get; set; }
        public bool HDLZS { get; set; }
        /// <summary>
        /// HDate is a DateTime, while audit dates such as HMakeDate and HCheckDate are strings. No
        /// format is enforced on the string dates, and converting between the two is up to the
        /// caller.
        /// </summary>
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }
        public long HEvaluateStatusID { get; set; }
        public double HEveExpense { get; set; }
        public string HExhaust { get; set; }
        public string HExplanation { get; set; }
        public string HFax { get; set; }
        public string HFrequency { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HLinkPhone { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMangerID { get; set; }
        public long HMaterID { get; set; }
        public string HName { get; set; }
        public long HPeriod { get; set; }
        public double HRebate { get; set; }
        public double HRelMoney { get; set; }
        public string HRemark { get; set; }
        public long HRepairTypeID { get; set; }
        public double HRunTimes { get; set; }
        public long HSSID { get; set; }
        public double HSecTimes { get; set; }
        public long HSecTypeID { get; set; }
        public string HServiceType { get; set; }
        /// <summary>
        /// HSumMoney is not summed from the body HMoney values here. A total over many double
        /// amounts can differ in its last digits from a hand-computed total, so compare with a
        /// tolerance.
        /// </summary>
        public double HSumMoney { get; set; }
        public string HTemperature { get; set; }
        public long HUnitID { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HWorkCompID { get; set; }
        public double HXCBY { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSec_ServiceBillSub  服务单 表体
    /// </summary>
    public class ClsSec_ServiceBillSub
    {
        #region Model

        public string HBackBatchNo { get; set; }
        public long HBackMaterID { get; set; }
        public string HBarCode { get; set; }
        public string HBatchNo { get; set; }
        public string HCloseMan { get; set; }
        public string HCloseManL { get; set; }
        public bool HCloseType { get; set; }
        public bool HCloseTypeL { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HExpenseStatusID { get; set; }
        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        public double HMoney { get; set; }
        /// <summary>
        /// As in the Emp rows, the amount fields here are plain doubles that callers fill; this
        /// type does not derive HMoney or HRelMoney.
        /// </summary>
        public double HPrice { get; set; }
        public double HQty { get; set; }
        public double HQtyBack { get; set; }
        public double HQtyMust { get; set; }
        public double HRelMoney { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public double HRelationQtyL { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HUnitID { get; set; }
        public long HWHID { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSec_ServiceBillSub1  服务单 表体
    /// </summary>
    public class ClsSec_ServiceBillSub1
    {
        #region Model

        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        /// <summary>
        /// Rows of this type carry no material, quantity or price fields. HRelationQty and
        /// HRelationMoney are the only numeric values besides the ids.
        /// </summary>
        public long HMaintainID { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }

        #endregion Model
    }
}
