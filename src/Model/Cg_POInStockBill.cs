/*
 * Plain header and body holders for a receiving notice, with settable properties and no behaviour.
 * The header mirrors the purchase invoice header in its audit, check-flow and status members and
 * adds HAddress and a warehouse HWHID. The body carries HQty plus HCheckQty, HPassQty and HBadQty,
 * a line warehouse, and links to a purchase order and a source bill.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCg_POInStockBillMain  收料通知单 表头
    /// </summary>
    public class ClsCg_POInStockBillMain
    {
        #region Model

        public string HAddress { get; set; }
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
        public bool HCloseType { get; set; }
        public long HCurID { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }
        public double HExRate { get; set; }
        public string HExplanation { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMangerID { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public long HSupID { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        /// <summary>
        /// Header and body each carry their own long HWHID; nothing here keeps the two in step.
        /// </summary>
        public long HWHID { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCg_POInStockBillSub  收料通知单 表体
    /// </summary>
    public class ClsCg_POInStockBillSub
    {
        #region Model

        /// <summary>
        /// HBadQty, HCheckQty and HPassQty are independent doubles; no member computes or checks
        /// that they add up to HQty.
        /// </summary>
        public double HBadQty { get; set; }
        public double HCheckQty { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        /// <summary>
        /// Left at its default, HEntryCloseDate has year 1 and ClsModelSql.Literal writes it as SQL
        /// null.
        /// </summary>
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        public double HMoney { get; set; }
        /// <summary>
        /// HPOOrderBillNo is a string while the matching header and entry IDs are longs, as with
        /// the HSource members below.
        /// </summary>
        public string HPOOrderBillNo { get; set; }
        public long HPOOrderEntryID { get; set; }
        public long HPOOrderInterID { get; set; }
        public double HPassQty { get; set; }
        public double HPrice { get; set; }
        public double HQty { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HUnitID { get; set; }
        public long HWHID { get; set; }

        #endregion Model
    }
}
