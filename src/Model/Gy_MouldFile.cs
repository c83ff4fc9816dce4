/*
 * Describes a header-and-rows record as three plain property bags: ClsGy_MouldFileMain carries the
 * header, while ClsGy_MouldFileSub and ClsGy_MouldFileSub2 carry entry rows. Each row class
 * repeats the header's HInterID field and adds HEntryID, along with HSourceBillNo,
 * HSourceBillType, HSourceInterID and HSourceEntryID fields and the totals HRelationQty and
 * HRelationMoney. None of the three classes derives from another or contains logic, so any
 * matching of rows to a header is done by the code that uses them.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsGy_MouldFileMain  模具档案 表头
    /// </summary>
    public class ClsGy_MouldFileMain
    {
        #region Model

        /// <summary>
        /// The back, check, close, delete, make, update and HOutComDate dates are strings, so an
        /// unset one is null and any text format passes through unparsed. Only HDate is a DateTime,
        /// and it reads DateTime.MinValue until assigned.
        /// </summary>
        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBarCode { get; set; }
        public string HBillNo { get; set; }
        public int HBillStatus { get; set; }
        public string HBillSubType { get; set; }
        public string HBillType { get; set; }
        public long HBomID { get; set; }
        public string HCheckDate { get; set; }
        public long HCheckFlowID { get; set; }
        public long HCheckItemNextID { get; set; }
        public long HCheckItemNowID { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        /// <summary>
        /// HCloseType is a bool, so a new header reads as false until it is set.
        /// </summary>
        public bool HCloseType { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        /// <summary>
        /// HDesignLife, HLeaveLife and HUseLife are independent doubles, and nothing here derives
        /// HLeaveLife from the other two.
        /// </summary>
        public double HDesignLife { get; set; }
        public string HDiameter { get; set; }
        public string HInitModel { get; set; }
        public long HInterID { get; set; }
        public double HLeaveLife { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public string HMaterNumber { get; set; }
        public string HModel { get; set; }
        public string HModel2 { get; set; }
        public string HMouldNo { get; set; }
        public string HMouldStatus { get; set; }
        public long HMouldType { get; set; }
        public string HName { get; set; }
        public string HOutComDate { get; set; }
        public string HOutComNo { get; set; }
        public string HPICNo { get; set; }
        public long HPeriod { get; set; }
        public long HPrintQty { get; set; }
        public double HProdQty { get; set; }
        public double HProdWeight { get; set; }
        public string HRemark { get; set; }
        public long HRoutingID { get; set; }
        public long HSPGroupID { get; set; }
        public long HSPID { get; set; }
        public string HSubjoin { get; set; }
        public string HSubjoin2 { get; set; }
        public long HSupID { get; set; }
        public string HSupNumber { get; set; }
        public long HUnitID { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public double HUseLife { get; set; }
        public string HVersion { get; set; }
        public long HWhID { get; set; }
        public string HWorkMaterModel { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsGy_MouldFileSub  模具档案 表体
    /// </summary>
    public class ClsGy_MouldFileSub
    {
        #region Model

        /// <summary>
        /// This member list matches ClsGy_MouldFileSub2 field for field, and the two share no base
        /// type, so a field added to one does not appear in the other.
        /// </summary>
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        /// <summary>
        /// HEntryCloseDate is a DateTime, unlike the header's string HCloseDate, and it defaults to
        /// DateTime.MinValue when never assigned.
        /// </summary>
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsGy_MouldFileSub2  模具档案 表体
    /// </summary>
    public class ClsGy_MouldFileSub2
    {
        #region Model

        /// <summary>
        /// Same fields and types as ClsGy_MouldFileSub, so code that copies values between the two
        /// must keep both lists in step.
        /// </summary>
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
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
