/*
 * Holds the header of a process transfer record as a flat set of auto-properties with no methods,
 * validation or initial values. Every field therefore keeps its type default (null strings, zero
 * numbers, false, DateTime.MinValue) until a caller assigns it. The transfer is described as two
 * mirrored sides, In and Out, each with its own center, employee, source and process-plan
 * reference.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_ProcessMoveBillMain  工序移转单 表头
    /// </summary>
    public class ClsSc_ProcessMoveBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBatchNo { get; set; }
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
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HICMOBillNo { get; set; }
        public long HICMOInterID { get; set; }
        public long HInCenterID { get; set; }
        public long HInEmpID { get; set; }
        /// <summary>
        /// Each side references its process plan three ways: a bill number, an entry id and a
        /// header id. Nothing here keeps the three in step, so a caller that changes one must
        /// change the other two.
        /// </summary>
        public string HInProcPlanBillNo { get; set; }
        public long HInProcPlanEntryID { get; set; }
        public long HInProcPlanInterID { get; set; }
        public long HInSourceID { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public long HOutCenterID { get; set; }
        public long HOutEmpID { get; set; }
        public string HOutProcPlanBillNo { get; set; }
        public long HOutProcPlanEntryID { get; set; }
        public long HOutProcPlanInterID { get; set; }
        public long HOutSourceID { get; set; }
        /// <summary>
        /// HYear and HPeriod are not derived from HDate; assigning HDate leaves both at whatever
        /// they already held.
        /// </summary>
        public long HPeriod { get; set; }
        public double HQty { get; set; }
        public string HRemark { get; set; }
        public string HSeOrderBillNo { get; set; }
        public long HSeOrderEntryID { get; set; }
        public long HSeOrderInterID { get; set; }
        public long HUnitID { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSc_ProcessMoveBillSub  工序移转单 表体
    /// </summary>
    public class ClsSc_ProcessMoveBillSub
    {
        #region Model


        #endregion Model
    }
}
