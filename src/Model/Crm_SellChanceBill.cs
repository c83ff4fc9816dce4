/*
 * Holds a sales opportunity: a header with the customer, contact, name, type, status, feasibility,
 * total money and next step, and entry rows that list material, unit, quantity, price and money
 * per line with a source-bill back-reference. Header and entries share HInterID, and each entry
 * adds HEntryID. HSumMoney on the header and HMoney on each entry are separately stored doubles,
 * so nothing here keeps the total equal to the sum of the lines.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCrm_SellChanceBillMain  销售机会 表头
    /// </summary>
    public class ClsCrm_SellChanceBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public string HChanceName { get; set; }
        public string HChanceStatus { get; set; }
        public string HChanceType { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public string HCusFrom { get; set; }
        public long HCusID { get; set; }
        public string HCusName { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HEndDate { get; set; }
        public string HExplanation { get; set; }
        /// <summary>
        /// HFeasibility is a double with no range check, so nothing here limits it to a percentage
        /// or a fraction.
        /// </summary>
        public double HFeasibility { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public long HLinkManID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public string HManager { get; set; }
        public string HNewOperation { get; set; }
        public string HNext { get; set; }
        public string HOldOperation { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public string HSellStatus { get; set; }
        /// <summary>
        /// HSourceEntryID and HSourceInterID are strings on this header but longs on the entry
        /// class, so copying between them needs a parse such as long.Parse, which throws on null or
        /// non-numeric text.
        /// </summary>
        public string HSourceEntryID { get; set; }
        public string HSourceInterID { get; set; }
        public double HSumMoney { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCrm_SellChanceBillSub  销售机会 表体
    /// </summary>
    public class ClsCrm_SellChanceBillSub
    {
        #region Model

        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        public string HMaterNumber { get; set; }
        /// <summary>
        /// HMoney, HPrice and HQty are stored independently, so a line with HQty 3 and HPrice 2.5
        /// keeps whatever HMoney was assigned, not 7.5, unless the caller computes it.
        /// </summary>
        public double HMoney { get; set; }
        public double HPrice { get; set; }
        public double HQty { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public string HSubDate { get; set; }
        public long HUnitID { get; set; }
        public string HUnitNumber { get; set; }

        #endregion Model
    }
}
