/*
 * Plain header and body holders for a purchase special invoice, with settable properties and no
 * behaviour. The header keeps bill status as an int, check-flow and status IDs as longs, money and
 * exchange-rate values as doubles, and two bool flags. Most of its audit dates are strings beside
 * the DateTime HDate. The body links each line to a purchase order, a sales order and a source
 * bill through separate bill-number, header-ID and entry-ID members.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCg_InvoiceSpecBillMain  采购专用发票 表头
    /// </summary>
    public class ClsCg_InvoiceSpecBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        /// <summary>
        /// HBillStatus is an int while HCheckStatus is a long; ClsModelSql's default branch handles
        /// both by converting a double to the member's own type.
        /// </summary>
        public int HBillStatus { get; set; }
        public string HBillSubType { get; set; }
        public string HBillType { get; set; }
        public string HCheckDate { get; set; }
        public long HCheckFlowID { get; set; }
        public long HCheckItemNextID { get; set; }
        public long HCheckItemNowID { get; set; }
        public double HCheckMoney { get; set; }
        public double HCheckMoneyFor { get; set; }
        public long HCheckStatus { get; set; }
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
        public string HHookDate { get; set; }
        public string HHookMan { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMangerID { get; set; }
        public long HPSStyleID { get; set; }
        public long HPeriod { get; set; }
        public string HReceiveDate { get; set; }
        /// <summary>
        /// Bool flags such as HRedBlueFlag and HCloseType default to false and are written as 0 by
        /// ClsModelSql.Literal.
        /// </summary>
        public bool HRedBlueFlag { get; set; }
        public double HRemainMoney { get; set; }
        public string HRemark { get; set; }
        public long HSSID { get; set; }
        public long HSupID { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCg_InvoiceSpecBillSub  采购专用发票 表体
    /// </summary>
    public class ClsCg_InvoiceSpecBillSub
    {
        #region Model

        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public double HDiscountRate { get; set; }
        /// <summary>
        /// In the body only HEntryCloseDate is a DateTime; if left unset, its year-1 default is
        /// written as SQL null.
        /// </summary>
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        public double HMoney { get; set; }
        public double HMoneyBB { get; set; }
        /// <summary>
        /// The HPOOrder, HSeOrder and HSource groups each pair a string bill number with long
        /// header and entry IDs.
        /// </summary>
        public string HPOOrderBillNo { get; set; }
        public long HPOOrderEntryID { get; set; }
        public long HPOOrderInterID { get; set; }
        public double HPOOrderTaxPrice { get; set; }
        public double HPrice { get; set; }
        public double HQty { get; set; }
        public double HRelTaxPrice { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSeOrderBillNo { get; set; }
        public long HSeOrderEntryID { get; set; }
        public long HSeOrderInterID { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public double HTaxMoney { get; set; }
        public double HTaxPrice { get; set; }
        public double HTaxRate { get; set; }
        public long HUnitID { get; set; }
        /// <summary>
        /// HlineTotal and HlineTotalBB keep their lowercase l. ClsModelSql matches names to columns
        /// ignoring case, so a column spelled HLineTotal would still map.
        /// </summary>
        public double HlineTotal { get; set; }
        public double HlineTotalBB { get; set; }

        #endregion Model
    }
}
