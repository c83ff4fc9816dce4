/*
 * Header and entry records for an advance-receipt bill, with no logic. Money appears in pairs,
 * such as HSumMoney/HSumMoneyBB, HRelSumMoney/HRelSumMoneyBB and HCheckMoney/HCheckMoneyBB.
 * Entries carry several separate reference groups (purchase contract, purchase order, sales
 * contract, sales order, receive bill and a generic source). Each group is a bill-number string
 * plus long interior and entry ids. Totals and balances are only stored here, never computed.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsYS_ReceiveBeforeBillMain  预收款单 表头
    /// </summary>
    public class ClsYS_ReceiveBeforeBillMain
    {
        #region Model

        public long HAccCusID { get; set; }
        public string HAccDate { get; set; }
        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public long HBankID { get; set; }
        public string HBankNo { get; set; }
        public string HBillNo { get; set; }
        public int HBillStatus { get; set; }
        public string HBillSubType { get; set; }
        public string HBillType { get; set; }
        public string HCheckDate { get; set; }
        public long HCheckFlowID { get; set; }
        public long HCheckItemNextID { get; set; }
        public long HCheckItemNowID { get; set; }
        /// <summary>
        /// HCheckMoney and HCheckMoneyFor are doubles, while HCheckStatus is a long code; none of
        /// them is derived from the others in this class.
        /// </summary>
        public double HCheckMoney { get; set; }
        public double HCheckMoneyFor { get; set; }
        public long HCheckStatus { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public long HCurID { get; set; }
        public long HCusID { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public double HDiscountRate { get; set; }
        public long HEmpID { get; set; }
        /// <summary>
        /// HSumMoneyBB is not calculated from HSumMoney and HExRate here. Both are stored as given,
        /// so changing the rate does not update the amounts.
        /// </summary>
        public double HExRate { get; set; }
        public string HExplanation { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HPeriod { get; set; }
        public double HRelSumMoney { get; set; }
        public double HRelSumMoneyBB { get; set; }
        /// <summary>
        /// HRemainMoney is a plain stored double with no link to HSumMoney or HCheckMoney, so the
        /// code that saves the bill must keep the balance right.
        /// </summary>
        public double HRemainMoney { get; set; }
        public string HRemark { get; set; }
        public long HSSID { get; set; }
        public string HSSNum { get; set; }
        public double HSumMoney { get; set; }
        public double HSumMoneyBB { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsYS_ReceiveBeforeBillSub  预收款单 表体
    /// </summary>
    public class ClsYS_ReceiveBeforeBillSub
    {
        #region Model

        public double HCheckMoney { get; set; }
        public double HCheckMoneyBB { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        /// <summary>
        /// HEntryCloseDate is a DateTime, unlike the header's string HCloseDate. An unassigned
        /// value is DateTime.MinValue.
        /// </summary>
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        /// <summary>
        /// HInovceExRate is a per-entry rate held apart from the header's HExRate. Nothing here
        /// forces the two to match.
        /// </summary>
        public double HInovceExRate { get; set; }
        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        public double HMoney { get; set; }
        /// <summary>
        /// Each reference group is three independent fields: the bill number string plus the long
        /// interior and entry ids. Setting one field does not fill the others.
        /// </summary>
        public string HPOContractBillNo { get; set; }
        public long HPOContractEntryID { get; set; }
        public long HPOContractInterID { get; set; }
        public string HPOOrderBillNo { get; set; }
        public long HPOOrderEntryID { get; set; }
        public long HPOOrderInterID { get; set; }
        public double HPrice { get; set; }
        public double HQty { get; set; }
        public double HReadyCheckMoney { get; set; }
        public long HReceiveBillEntryID { get; set; }
        public long HReceiveBillInterID { get; set; }
        public string HReceiveBillNo { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSeContractBillNo { get; set; }
        public long HSeContractEntryID { get; set; }
        public long HSeContractInterID { get; set; }
        public string HSeOrderBillNo { get; set; }
        public long HSeOrderEntryID { get; set; }
        public long HSeOrderInterID { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public string HSourceDate { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public double HSourceMoney { get; set; }
        public double HSourceMoneyBB { get; set; }
        public string HSourceRemark { get; set; }
        /// <summary>
        /// HUnCheckMoney, HReadyCheckMoney and HCheckMoney are independent doubles. Any rule tying
        /// them together, such as a remaining amount, is applied outside this class.
        /// </summary>
        public double HUnCheckMoney { get; set; }
        public long HUnitID { get; set; }

        #endregion Model
    }
}
