/*
 * Holds the production plan change request as a header and an entry that has no properties. All of
 * the data lives on the header as unchecked auto-properties, including the approval-flow IDs
 * HCheckFlowID, HCheckItemNowID and HCheckItemNextID.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_ICMOSortChangeBillMain  生产计划变更申请单 表头
    /// </summary>
    public class ClsSc_ICMOSortChangeBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        /// <summary>
        /// HOldQty and HChangeQty are doubles stored independently, and no resulting quantity is
        /// derived here. Given an old quantity of 100 and a change of 20, the reading code has to
        /// combine them itself.
        /// </summary>
        public double HChangeQty { get; set; }
        public string HChangeType { get; set; }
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
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public double HOldQty { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        /// <summary>
        /// HSortDate is a DateTime kept separate from HDate, and it reads as DateTime.MinValue when
        /// unset.
        /// </summary>
        public DateTime HSortDate { get; set; }
        public string HSourceBillNo { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceID { get; set; }
        public long HSourceInterID { get; set; }
        public string HSplitNO { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSc_ICMOSortChangeBillSub  生产计划变更申请单 表体
    /// </summary>
    public class ClsSc_ICMOSortChangeBillSub
    {
        #region Model


        #endregion Model
    }
}
