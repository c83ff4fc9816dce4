/*
 * A data-only header class for one bill, with car, address, time and mark fields beside the maker,
 * checker, close and HCheck* fields. HOutTime and HBackTime are strings and HDate is the only
 * DateTime, so any comparison of times needs parsing by the caller.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsOF_UseCarQuestBillMain  用车申请单 表头
    /// </summary>
    public class ClsOF_UseCarQuestBillMain
    {
        #region Model

        public string HAddress { get; set; }
        public string HBackDate { get; set; }
        /// <summary>
        /// HBackMark, HOutMark and HUseMark are longs rather than bools, so each can carry any
        /// integer; none is limited here.
        /// </summary>
        public long HBackMark { get; set; }
        public string HBackTime { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public int HBillStatus { get; set; }
        public string HBillSubType { get; set; }
        public string HBillType { get; set; }
        public long HCarID { get; set; }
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
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }
        public string HExplanation { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HOutMark { get; set; }
        public string HOutTime { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HUseMark { get; set; }
        /// <summary>
        /// A long with no lower bound enforced; it reads 0 until assigned.
        /// </summary>
        public long HUseTimes { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsOF_UseCarQuestBillSub  用车申请单 表体
    /// </summary>
    public class ClsOF_UseCarQuestBillSub
    {
        #region Model


        #endregion Model
    }
}
