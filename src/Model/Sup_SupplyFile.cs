/*
 * Holds a supplier profile as a header type and a body type. The header has company, contact, bank
 * and classification fields. The body has only close, relation and source fields. Both are plain
 * auto-property bags with no methods or validation, so unset strings are null and unset numbers
 * zero.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSup_SupplyFileMain  供应商档案 表头
    /// </summary>
    public class ClsSup_SupplyFileMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBankAccNo { get; set; }
        public string HBankName { get; set; }
        public string HBankroll { get; set; }
        /// <summary>
        /// HBeginDate, HEndDate, HFoundDate and HBookDate are strings, not DateTime values. Nothing
        /// here rejects a malformed date or keeps begin before end.
        /// </summary>
        public string HBeginDate { get; set; }
        public string HBillNo { get; set; }
        public int HBillStatus { get; set; }
        public string HBillSubType { get; set; }
        public string HBillType { get; set; }
        public string HBookDate { get; set; }
        public string HBookNo { get; set; }
        public string HBrand { get; set; }
        public string HCheckDate { get; set; }
        public long HCheckFlowID { get; set; }
        public long HCheckItemNextID { get; set; }
        public long HCheckItemNowID { get; set; }
        public string HCheckStatus { get; set; }
        public string HChecker { get; set; }
        public string HCity { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public string HComAddress { get; set; }
        /// <summary>
        /// HComKindID, HComScopeID, HComSortID and HComTypeID are strings, while HComTradeID is a
        /// long. Code that reads these classification ids must handle each by its own type.
        /// </summary>
        public string HComKindID { get; set; }
        public string HComScopeID { get; set; }
        public string HComSortID { get; set; }
        public long HComTradeID { get; set; }
        public string HComTypeID { get; set; }
        public string HCountry { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        /// <summary>
        /// HEmpCount is a long with no lower bound, so a negative value is stored as given.
        /// </summary>
        public long HEmpCount { get; set; }
        public string HEndDate { get; set; }
        public string HFax { get; set; }
        public string HFoundDate { get; set; }
        public string HHelpCode { get; set; }
        public long HInterID { get; set; }
        public string HLawMan { get; set; }
        public string HLinkMan { get; set; }
        public string HLinkPhone { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HManagerID { get; set; }
        public string HName { get; set; }
        public string HNumber { get; set; }
        public long HPeriod { get; set; }
        public string HPostNo { get; set; }
        public string HProvince { get; set; }
        public string HRemark { get; set; }
        public string HSellBound { get; set; }
        public string HShortName { get; set; }
        /// <summary>
        /// HSupID is a long separate from HInterID and HNumber, and no code here links the numeric
        /// id to the code string.
        /// </summary>
        public long HSupID { get; set; }
        public string HSupSortID { get; set; }
        public string HSupStatusID { get; set; }
        public string HSupTypeID { get; set; }
        public string HTaxNo { get; set; }
        public double HTaxRate { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSup_SupplyFileSub  供应商档案 表体
    /// </summary>
    public class ClsSup_SupplyFileSub
    {
        #region Model

        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        /// <summary>
        /// Body rows hold no material or price fields. HRelationQty and HRelationMoney are the only
        /// numeric fields besides the ids.
        /// </summary>
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }

        #endregion Model
    }
}
