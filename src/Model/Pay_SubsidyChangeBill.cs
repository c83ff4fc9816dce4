/*
 * A header and body pair of plain data classes for one bill. The header holds HMoney, HCash and
 * HDiscount as doubles, with HAddFlag as a string and HWriteFlag as a bool, beside the maker,
 * checker, close and HCheck* fields. Each body row carries only close values and source-link
 * values, keyed by HInterID and HEntryID.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsPay_SubsidyChangeBillMain  补助调整单 表头
    /// </summary>
    public class ClsPay_SubsidyChangeBillMain
    {
        #region Model

        /// <summary>
        /// HAddFlag is a string rather than a bool, so it can hold any text; a new instance reads
        /// null.
        /// </summary>
        public string HAddFlag { get; set; }
        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public int HBillStatus { get; set; }
        public string HBillSubType { get; set; }
        public string HBillType { get; set; }
        public double HCash { get; set; }
        public string HChangeReason { get; set; }
        public string HCheckDate { get; set; }
        public long HCheckFlowID { get; set; }
        public long HCheckItemNextID { get; set; }
        public long HCheckItemNowID { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        /// <summary>
        /// HMoney, HCash and HDiscount are separate stored doubles; no property here computes one
        /// from the others.
        /// </summary>
        public double HDiscount { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public double HMoney { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        /// <summary>
        /// Starts false, and nothing in this class sets it.
        /// </summary>
        public bool HWriteFlag { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsPay_SubsidyChangeBillSub  补助调整单 表体
    /// </summary>
    public class ClsPay_SubsidyChangeBillSub
    {
        #region Model

        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        /// <summary>
        /// The four HSource* values are separate and are not checked to name one consistent source
        /// row.
        /// </summary>
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }

        #endregion Model
    }
}
