/*
 * Holds a customer file. Its wide header has the customer's identity, company profile and address,
 * up to three contacts with phones, credit and status fields, running figures such as unreceived
 * money and unsent quantity, check-flow ids and the lifecycle name-and-date pairs. Its entry rows
 * record a source-bill back-reference with a related quantity and money. Header and entry both
 * carry HInterID and HCloseType, and each entry adds HEntryID. Every value is a plain
 * auto-property with no checks, so the defaults are null, 0, false or DateTime.MinValue according
 * to type.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCrm_CustomerFileMain  客户档案 表头
    /// </summary>
    public class ClsCrm_CustomerFileMain
    {
        #region Model

        public long HAreaID { get; set; }
        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBankroll { get; set; }
        public string HBillNo { get; set; }
        public int HBillStatus { get; set; }
        public string HBillSubType { get; set; }
        public string HBillType { get; set; }
        public string HCheckDate { get; set; }
        public long HCheckFlowID { get; set; }
        public long HCheckItemNextID { get; set; }
        public long HCheckItemNowID { get; set; }
        public string HChecker { get; set; }
        public string HCity { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public string HComAddress { get; set; }
        public string HComERPStatus { get; set; }
        /// <summary>
        /// HComKindID, HComScopeID and HComSortID are strings despite the ID suffix, while
        /// HComTradeID, HCusTypeID and HAreaID are longs, so code that matches on them must use the
        /// matching type.
        /// </summary>
        public string HComKindID { get; set; }
        public string HComNote { get; set; }
        public string HComScopeID { get; set; }
        public string HComSortID { get; set; }
        public string HComTarget { get; set; }
        /// <summary>
        /// The trade is held twice, as a long in HComTradeID and as a string in HComTradeNo, and
        /// nothing here keeps the two in step.
        /// </summary>
        public long HComTradeID { get; set; }
        public string HComTradeNo { get; set; }
        public string HCountry { get; set; }
        public string HCreditLevel { get; set; }
        public string HCusFrom { get; set; }
        public long HCusID { get; set; }
        public string HCusNumber { get; set; }
        public string HCusStatus { get; set; }
        public long HCusTypeID { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public long HEmpCount { get; set; }
        public string HEmpHolder { get; set; }
        public string HEvaluate { get; set; }
        public string HFax { get; set; }
        public string HFoundDate { get; set; }
        public string HHelpCode { get; set; }
        public long HInterID { get; set; }
        public string HLastBusDate { get; set; }
        public string HLastLinkDate { get; set; }
        public string HLawMan { get; set; }
        public string HLinkDate { get; set; }
        public long HLinkDays { get; set; }
        /// <summary>
        /// Contacts use three fixed slots, HLinkMan to HLinkMan3, each with its own link phone and
        /// mobile field; a fourth contact has no place on this header.
        /// </summary>
        public string HLinkMan { get; set; }
        public string HLinkMan2 { get; set; }
        public string HLinkMan3 { get; set; }
        public string HLinkPhone { get; set; }
        public string HLinkPhone2 { get; set; }
        public string HLinkPhone3 { get; set; }
        public double HLinkQty { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HManagerID { get; set; }
        public string HMobPhone { get; set; }
        public string HMobPhone2 { get; set; }
        public string HMobPhone3 { get; set; }
        public string HName { get; set; }
        public string HNumber { get; set; }
        public string HOldEmpHolder { get; set; }
        public string HOutPubDate { get; set; }
        public long HPeriod { get; set; }
        public string HPostNo { get; set; }
        public string HProvince { get; set; }
        public string HRemark { get; set; }
        public string HSellProduct { get; set; }
        public string HShortName { get; set; }
        public string HStatus { get; set; }
        public string HTurnover { get; set; }
        /// <summary>
        /// HUnCloseChanceQty, HUnReceiveMoney and HUnSendProdQty are doubles that default to 0, so
        /// a new customer reads as owing nothing until they are set.
        /// </summary>
        public double HUnCloseChanceQty { get; set; }
        public double HUnReceiveMoney { get; set; }
        public double HUnSendProdQty { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCrm_CustomerFileSub  客户档案 表体
    /// </summary>
    public class ClsCrm_CustomerFileSub
    {
        #region Model

        public bool HCloseType { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        /// <summary>
        /// HRelationMoney and HRelationQty are doubles, so a value such as 0.1 is stored as the
        /// nearest binary fraction rather than exactly.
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
