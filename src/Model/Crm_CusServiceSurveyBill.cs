/*
 * Holds a satisfaction survey: a header with mark totals, question counts and check-flow fields,
 * and entry rows that each record one surveyed customer, the surveying employee, the date, the
 * mark and the status, plus a source-bill back-reference. Header and entry both carry HInterID and
 * HCloseType, and each entry adds its own HEntryID. The header's sum, average, maximum and minimum
 * marks are stored as plain fields, so nothing here derives them from the entries' HSurveyMark
 * values.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCrm_CusServiceSurveyBillMain  客户满意度调查单 表头
    /// </summary>
    public class ClsCrm_CusServiceSurveyBillMain
    {
        #region Model

        /// <summary>
        /// HAvgMark is a long, so it holds only whole marks; an average of 7 and 8 cannot be stored
        /// as 7.5 and has to be rounded or truncated by whoever sets it.
        /// </summary>
        public long HAvgMark { get; set; }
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
        /// <summary>
        /// HCloseType is a bool, so a header is either closed or not, with no third state; the
        /// default is false.
        /// </summary>
        public bool HCloseType { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaxMark { get; set; }
        public long HMinMark { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public long HSumMark { get; set; }
        public long HSumQuestion { get; set; }
        public string HSurveyNote { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HUsequestion { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCrm_CusServiceSurveyBillSub  客户满意度调查单 表体
    /// </summary>
    public class ClsCrm_CusServiceSurveyBillSub
    {
        #region Model

        public string HAnswerMan { get; set; }
        public string HCloseMan { get; set; }
        /// <summary>
        /// The entry's own HCloseType and HEntryCloseDate let a single row be closed apart from its
        /// header; HEntryCloseDate is a DateTime and reads DateTime.MinValue until set.
        /// </summary>
        public bool HCloseType { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HSurveyCusID { get; set; }
        public DateTime HSurveyDate { get; set; }
        public long HSurveyEmpID { get; set; }
        public long HSurveyMark { get; set; }
        public string HSurveyStatus { get; set; }
        public bool HUseFlag { get; set; }

        #endregion Model
    }
}
