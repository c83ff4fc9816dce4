/*
 * A header and body pair of data classes for one bill, with no logic. The header stores six
 * numbered name and phone pairs, HVisitorName1 to HVisitorName6 and HLinkPhone1 to HLinkPhone6,
 * instead of a list. A seventh name therefore has no slot, and callers must match name N with
 * phone N themselves. Each body row holds its begin and end as separate date and time strings,
 * plus message fields and a source link.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsOF_VisitorPlanBillMain  来客接待 表头
    /// </summary>
    public class ClsOF_VisitorPlanBillMain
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
        public string HCusName { get; set; }
        /// <summary>
        /// HCusQty is a long that is not tied to how many of the six HVisitorName slots are filled,
        /// so the two can disagree.
        /// </summary>
        public long HCusQty { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HInterID { get; set; }
        /// <summary>
        /// A phone belongs with the HVisitorName of the same number only by naming; nothing here
        /// ties the two together.
        /// </summary>
        public string HLinkPhone1 { get; set; }
        public string HLinkPhone2 { get; set; }
        public string HLinkPhone3 { get; set; }
        public string HLinkPhone4 { get; set; }
        public string HLinkPhone5 { get; set; }
        public string HLinkPhone6 { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        /// <summary>
        /// HVisitorBDate and HVisitorEDate are strings, so their order is not checked. Comparing
        /// them as text matches date order only when both use the same fixed-width, year-first
        /// format.
        /// </summary>
        public string HVisitorBDate { get; set; }
        public string HVisitorEDate { get; set; }
        public string HVisitorName1 { get; set; }
        public string HVisitorName2 { get; set; }
        public string HVisitorName3 { get; set; }
        public string HVisitorName4 { get; set; }
        public string HVisitorName5 { get; set; }
        public string HVisitorName6 { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsOF_VisitorPlanBillSub  来客接待 表体
    /// </summary>
    public class ClsOF_VisitorPlanBillSub
    {
        #region Model

        /// <summary>
        /// Each row splits its begin into HBDate and HBTime and its end into HEDate and HETime, all
        /// strings; combining them into one moment is left to callers.
        /// </summary>
        public string HBDate { get; set; }
        public string HBTime { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public string HEDate { get; set; }
        public string HETime { get; set; }
        public string HEmpName { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        /// <summary>
        /// HMsgEndFlag is a string, not a bool, so its set of values is open. HMsgTime and HMsgUser
        /// are plain strings beside it.
        /// </summary>
        public string HMsgEndFlag { get; set; }
        public string HMsgTime { get; set; }
        public string HMsgUser { get; set; }
        public string HNote { get; set; }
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
