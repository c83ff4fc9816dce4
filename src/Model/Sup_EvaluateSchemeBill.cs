/*
 * Holds a supplier evaluation scheme as a header type and a body type of criteria rows, both plain
 * auto-property bags with no methods. Body rows carry a target id, target text, a mark and a rate.
 * The header carries the scheme name, type and marks. No total or weighting is computed here.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSup_EvaluateSchemeBillMain  供应商评估方案 表头
    /// </summary>
    public class ClsSup_EvaluateSchemeBillMain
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
        /// <summary>
        /// HCheckMark and HSchemeMark are long, while the body's HMark is a double. Moving a body
        /// mark into a header field needs an explicit cast that drops the fraction, for example
        /// (long)87.5 gives 87.
        /// </summary>
        public long HCheckMark { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public string HExplanation { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public long HSchemeMark { get; set; }
        public string HSchemeName { get; set; }
        public string HSchemeType { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSup_EvaluateSchemeBillSub  供应商评估方案 表体
    /// </summary>
    public class ClsSup_EvaluateSchemeBillSub
    {
        #region Model

        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public string HEvaluateTarget { get; set; }
        public long HInterID { get; set; }
        /// <summary>
        /// HMark and HRate are independent doubles. No rule here limits HRate to a range or makes
        /// the rates across rows add up to any total.
        /// </summary>
        public double HMark { get; set; }
        public double HRate { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        /// <summary>
        /// HSupTargetID is a numeric id held beside the HEvaluateTarget text, and the two are not
        /// kept in step.
        /// </summary>
        public long HSupTargetID { get; set; }

        #endregion Model
    }
}
