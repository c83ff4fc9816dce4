/*
 * Holds a service invoice as a header type and a body type, each made only of auto-properties
 * without methods or checks. The header keeps totals and an invoice number. The body keeps
 * per-material price, quantity and amount rows with a source reference. Both declare HInterID, but
 * nothing here binds rows to a header.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSec_ServiceBillingMain  服务开票 表头
    /// </summary>
    public class ClsSec_ServiceBillingMain
    {
        #region Model

        public string HArea { get; set; }
        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public int HBillStatus { get; set; }
        public string HBillSubType { get; set; }
        public string HBillType { get; set; }
        /// <summary>
        /// HBilling is a bool kept separate from HInvoiceNo. Assigning an invoice number does not
        /// set it, and both start at their defaults, false and null.
        /// </summary>
        public bool HBilling { get; set; }
        public string HCheckDate { get; set; }
        public long HCheckFlowID { get; set; }
        public long HCheckItemNextID { get; set; }
        public long HCheckItemNowID { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public long HCusID { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HInvoiceNo { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public string HName { get; set; }
        public long HPeriod { get; set; }
        public double HRebate { get; set; }
        public double HRelMoney { get; set; }
        public string HRemark { get; set; }
        public long HSSID { get; set; }
        public double HSumMoney { get; set; }
        /// <summary>
        /// HSumMoneyBig is a string kept beside HSumMoney with no conversion between them. Changing
        /// HSumMoney leaves HSumMoneyBig as it was until a caller rewrites it.
        /// </summary>
        public string HSumMoneyBig { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HWorkCompID { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSec_ServiceBillingSub  服务开票 表体
    /// </summary>
    public class ClsSec_ServiceBillingSub
    {
        #region Model

        public string HBarCode { get; set; }
        public string HBatchNo { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        /// <summary>
        /// HMoney is not derived from HPrice and HQty here. For HPrice 3 and HQty 5, the row still
        /// holds 0 in HMoney until 15 is assigned.
        /// </summary>
        public double HMoney { get; set; }
        public double HPrice { get; set; }
        public double HQty { get; set; }
        public double HQtyMust { get; set; }
        public double HRelMoney { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HUnitID { get; set; }

        #endregion Model
    }
}
