/*
 * Holds a supplier price quote as a header type and a body type of priced lines, both made only of
 * auto-properties with no methods or checks. The header stores its HBeginDate and HEndDate as
 * strings, and the body's HDate is also a string, while the header's HDate is a DateTime. Any
 * parsing or format rule therefore sits with callers.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSup_QuotePriceBillMain  供应商报价单 表头
    /// </summary>
    public class ClsSup_QuotePriceBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBeginDate { get; set; }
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
        /// <summary>
        /// HCurID and HPayConditionID are numeric ids, while HQuoteDept and HQuoteEmp are free
        /// strings rather than ids.
        /// </summary>
        public long HCurID { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HEndDate { get; set; }
        public string HExplanation { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HPayConditionID { get; set; }
        public long HPeriod { get; set; }
        public string HQuoteDept { get; set; }
        public string HQuoteEmp { get; set; }
        public string HRemark { get; set; }
        public long HSupID { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSup_QuotePriceBillSub  供应商报价单 表体
    /// </summary>
    public class ClsSup_QuotePriceBillSub
    {
        #region Model

        public string HAddress { get; set; }
        public string HBagType { get; set; }
        public string HCarryType { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public string HDate { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        /// <summary>
        /// None of HMoney, HTaxPrice, HTaxMoney, HlineTotal or HlineTotalBB is computed here.
        /// Whatever HPrice, HQty and HTaxRate hold, each of these stays 0 until a caller assigns
        /// it.
        /// </summary>
        public double HMoney { get; set; }
        public double HPrice { get; set; }
        public double HQty { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public double HTaxMoney { get; set; }
        public double HTaxPrice { get; set; }
        /// <summary>
        /// HTaxRate is a plain double with no range check, so its scale is whatever callers agree
        /// on.
        /// </summary>
        public double HTaxRate { get; set; }
        public long HUnitID { get; set; }
        public double HlineTotal { get; set; }
        public double HlineTotalBB { get; set; }

        #endregion Model
    }
}
