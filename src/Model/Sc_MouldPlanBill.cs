/*
 * Holds one bill as two plain data classes, a header and its entry lines. Both are built only from
 * public auto-properties, with no constructors, methods or checks, so each value is exactly what a
 * caller assigned. Both classes carry HInterID and the entry adds HEntryID, which lets callers
 * match lines to a header; nothing here enforces the match.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_MouldPlanBillMain  模具加工计划单 表头
    /// </summary>
    public class ClsSc_MouldPlanBillMain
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
        public bool HCloseType { get; set; }
        /// <summary>
        /// HDate is a non-nullable DateTime, so an unassigned header reads DateTime.MinValue. The
        /// other date fields on this header are strings that read null until set, and callers must
        /// format or parse them.
        /// </summary>
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public string HExplanation { get; set; }
        public long HGroupID { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMouldID { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public long HSumTimes { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSc_MouldPlanBillSub  模具加工计划单 表体
    /// </summary>
    public class ClsSc_MouldPlanBillSub
    {
        #region Model

        public string HBatchNo { get; set; }
        /// <summary>
        /// HBeginDate and HEndDate are non-nullable DateTime values, and nothing checks that the
        /// end is not before the begin.
        /// </summary>
        public DateTime HBeginDate { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        /// <summary>
        /// HDesignLife, HLeaveLife and HSecUnitRate are long here but double on the mould back,
        /// move, out and stock entry classes. Copying from those needs a cast that drops the
        /// fraction, e.g. 2.7 becomes 2.
        /// </summary>
        public long HDesignLife { get; set; }
        public long HEmpID { get; set; }
        public string HEmpNumber { get; set; }
        public DateTime HEndDate { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public long HLeaveLife { get; set; }
        public long HMaterID { get; set; }
        /// <summary>
        /// HMoney is stored, not derived: with HQty 3 and HPrice 2.5 it stays at its last assigned
        /// value (0 if never set) rather than 7.5.
        /// </summary>
        public double HMoney { get; set; }
        public double HPrice { get; set; }
        public long HProcID { get; set; }
        public long HPropertyID { get; set; }
        public double HQty { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public long HSecUnitID { get; set; }
        public long HSecUnitRate { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceID { get; set; }
        public long HSourceInterID { get; set; }
        public long HTimes { get; set; }
        public long HUnitID { get; set; }

        #endregion Model
    }
}
