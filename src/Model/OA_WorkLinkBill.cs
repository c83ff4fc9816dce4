/*
 * Plain data classes for one bill, which their summaries call a header and a body, with no logic
 * or validation. The header's HCheckDate, HCloseDate, HMakeDate and other audit dates are strings
 * that default to null. HDate and HCommDate are DateTime and default to DateTime.MinValue, so
 * callers handle the two kinds of date differently. Properties are declared in alphabetical order,
 * not grouped by meaning.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsOA_WorkLinkBillMain  工作联系单 表头
    /// </summary>
    public class ClsOA_WorkLinkBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        /// <summary>
        /// An int that starts at 0 on a new instance; nothing here restricts which values are
        /// allowed.
        /// </summary>
        public int HBillStatus { get; set; }
        public string HBillType { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        /// <summary>
        /// HCommDate and HDate default to DateTime.MinValue, unlike the string date fields, which
        /// default to null, so an unset date shows as a very early date rather than as missing.
        /// </summary>
        public DateTime HCommDate { get; set; }
        public string HContext { get; set; }
        public string HCopyMan { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public string HDescription { get; set; }
        public long HEvaluateStatusID { get; set; }
        /// <summary>
        /// HHasten is an int with no range check here; it reads 0 until assigned.
        /// </summary>
        public int HHasten { get; set; }
        public long HInterID { get; set; }
        public string HLevel { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HPeriod { get; set; }
        public string HReTransmitMan { get; set; }
        public string HReceiveMan { get; set; }
        public string HRemark { get; set; }
        public string HSendMan { get; set; }
        public string HSendType { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsOA_WorkLinkBillSub  工作联系单 表体
    /// </summary>
    public class ClsOA_WorkLinkBillSub
    {
        #region Model

        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        /// <summary>
        /// Each body row has its own DateTime HDate beside HEntryCloseDate, and both read
        /// DateTime.MinValue when not set.
        /// </summary>
        public DateTime HDate { get; set; }
        public string HDescription { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSendMan { get; set; }
        /// <summary>
        /// HSendStatus is a long, not a bool, so it can hold more than two values; this class fixes
        /// no allowed set.
        /// </summary>
        public long HSendStatus { get; set; }
        /// <summary>
        /// HSourceBillNo, HSourceBillType, HSourceInterID and HSourceEntryID are four separate
        /// values, and nothing here checks that they name the same source row.
        /// </summary>
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsOA_WorkLinkBillSub2  工作联系单 表体
    /// </summary>
    public class ClsOA_WorkLinkBillSub2
    {
        #region Model


        #endregion Model
    }
}
