/*
 * Holds the task-suspension record as a header class and an entry class. The entry class declares
 * no properties, so every value of a record sits on the header. The header is a plain set of
 * auto-properties that links a production task through HICMOInterID and HICMOBillNo and a source
 * row through several HSource fields, and nothing checks that these links agree.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_ICMOPauseBillMain  任务挂起记录表 表头
    /// </summary>
    public class ClsSc_ICMOPauseBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        /// <summary>
        /// HBeginDate and HEndDate are separate DateTime values, and an unset one reads as
        /// DateTime.MinValue. No rule here keeps the end after the begin.
        /// </summary>
        public DateTime HBeginDate { get; set; }
        public string HBillNo { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public DateTime HEndDate { get; set; }
        public string HICMOBillNo { get; set; }
        public long HICMOInterID { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        /// <summary>
        /// HPauseReason holds free text and HReasonID holds a long reference; both can be set, and
        /// nothing ties them together.
        /// </summary>
        public string HPauseReason { get; set; }
        public long HPeriod { get; set; }
        public long HReasonID { get; set; }
        public string HRelationBillNo { get; set; }
        public long HRelationEntryID { get; set; }
        public long HRelationInterID { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceID { get; set; }
        public long HSourceInterID { get; set; }
        public string HSplitNO { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HWorkerID { get; set; }
        public string HWorkerNumber { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSc_ICMOPauseBillSub  任务挂起记录表 表体
    /// </summary>
    public class ClsSc_ICMOPauseBillSub
    {
        #region Model


        #endregion Model
    }
}
