/*
 * Holds one record of the mould repair bill as two plain data classes, a header and an entry, with
 * no methods. Both classes carry an HInterID of type long, and the entry adds HEntryID beside it,
 * but nothing here makes an entry's HInterID match a header. Any property left unset keeps the
 * language default: null for strings, 0 for numbers, false for bools and DateTime.MinValue for
 * dates.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSb_EquipRepairWorkBillMain  模具维修单 表头
    /// </summary>
    public class ClsSb_EquipRepairWorkBillMain
    {
        #region Model

        /// <summary>
        /// The back, check, close, delete, make and update stamps are plain strings rather than
        /// DateTime, so no date format is checked and any text is stored as given.
        /// </summary>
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
        public string HCycleUnit { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }
        public long HEquipID { get; set; }
        public string HExplanation { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HManagerID { get; set; }
        public long HPeriod { get; set; }
        public double HPlanTimes { get; set; }
        public string HRemark { get; set; }
        /// <summary>
        /// HRepairBeginDate and HRepairEndDate are independent DateTime values, and nothing
        /// requires the end to fall after the begin.
        /// </summary>
        public DateTime HRepairBeginDate { get; set; }
        public string HRepairContent { get; set; }
        public DateTime HRepairEndDate { get; set; }
        public long HRepairID { get; set; }
        public double HTimes { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSb_EquipRepairWorkBillSub  模具维修单 表体
    /// </summary>
    public class ClsSb_EquipRepairWorkBillSub
    {
        #region Model

        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public long HEmpID { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HRepairExplanation { get; set; }
        public long HRepairID { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }

        #endregion Model
    }
}
