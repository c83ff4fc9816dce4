/*
 * Holds a product quality issue record: the customer, contact, material and unit as long ids, with
 * string numbers for the material and unit, the quantity affected, a bad-reason id, a level, the
 * handling result and the lifecycle name-and-date pairs. The entry class declares no members.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCrm_ProdQualityBookBillMain  产品质量问题登记 表头
    /// </summary>
    public class ClsCrm_ProdQualityBookBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public long HBadReasonID { get; set; }
        public string HBillNo { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public string HContext { get; set; }
        public long HCusID { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HExplanation { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HLev { get; set; }
        public long HLinkManID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        /// <summary>
        /// HManager and HServiceMan are long ids rather than names, so they read 0 until assigned.
        /// </summary>
        public long HManager { get; set; }
        /// <summary>
        /// HMaterID with HMaterNumber, and HUnitID with HUnitNumber, each hold the same item in two
        /// forms, and nothing here keeps a pair consistent.
        /// </summary>
        public long HMaterID { get; set; }
        public string HMaterNumber { get; set; }
        public long HPeriod { get; set; }
        /// <summary>
        /// HQty is a double, so fractional quantities such as 2.5 can be stored.
        /// </summary>
        public double HQty { get; set; }
        public string HRemark { get; set; }
        public long HServiceMan { get; set; }
        public long HUnitID { get; set; }
        public string HUnitNumber { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public string HWorkedResult { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCrm_ProdQualityBookBillSub  产品质量问题登记 表体
    /// </summary>
    public class ClsCrm_ProdQualityBookBillSub
    {
        #region Model


        #endregion Model
    }
}
