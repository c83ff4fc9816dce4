/*
 * Holds the plan unit price bill as a header and an entry that has no properties, so each price
 * record is a single header object. Its many double fields are stored as given, and this class
 * computes no price or total from the quantity or rate fields.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_PlanPriceBillMain  计划单价单 表头
    /// </summary>
    public class ClsSc_PlanPriceBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public double HChongc { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HGongyi { get; set; }
        public long HInterID { get; set; }
        public double HJijg { get; set; }
        public double HLag { get; set; }
        public double HLvyz { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        /// <summary>
        /// HMaterID_PO, HPicNo_PO and HPrice_PO sit beside HMaterID, HPicNo and HPrice as separate
        /// values, each set on its own.
        /// </summary>
        public long HMaterID_PO { get; set; }
        public double HPenq { get; set; }
        public double HPens { get; set; }
        public long HPeriod { get; set; }
        public string HPicNo { get; set; }
        public string HPicNo_PO { get; set; }
        /// <summary>
        /// Prices are doubles, so a value like 0.1 is held as the nearest binary fraction, and sums
        /// of prices do not come out in exact decimal cents.
        /// </summary>
        public double HPrice { get; set; }
        public double HPrice_PO { get; set; }
        public long HProductID { get; set; }
        public double HQit { get; set; }
        public double HQty_J { get; set; }
        public double HQty_M { get; set; }
        public string HRemark { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public string HUser { get; set; }
        public double HXinyz { get; set; }
        public double HYangh { get; set; }
        public long HYear { get; set; }
        public double HZhus { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSc_PlanPriceBillSub  计划单价单 表体
    /// </summary>
    public class ClsSc_PlanPriceBillSub
    {
        #region Model


        #endregion Model
    }
}
