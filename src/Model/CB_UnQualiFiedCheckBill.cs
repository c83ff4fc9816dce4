/*
 * Plain header and body holders for an unqualified-goods review bill, with settable properties and
 * no behaviour. The body repeats most header members (bill number, batch, material, group,
 * employee, process, quantities, reasons and audit fields). It adds source-bill links, money
 * columns and two bool flags, HCloseType and HHSType. Both classes carry HInterID as a long.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCB_UnQualiFiedCheckBillMain   表头
    /// </summary>
    public class ClsCB_UnQualiFiedCheckBillMain
    {
        #region Model

        public string HBatchNo { get; set; }
        public string HBillNo { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        /// <summary>
        /// HDate is the header's only DateTime, and the audit dates beside it are strings. An unset
        /// HDate maps to SQL null through ClsModelSql.Literal, while an unset string date maps to
        /// an empty quoted string.
        /// </summary>
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HEmpID { get; set; }
        public long HGroupID { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public long HPeriod { get; set; }
        public string HProcNo { get; set; }
        public double HQty { get; set; }
        public string HReason { get; set; }
        public string HReason1 { get; set; }
        public string HRemark { get; set; }
        public string HType { get; set; }
        /// <summary>
        /// HQty and HUnQty are separate doubles; the header holds no rate member, while the body
        /// adds HUnRate.
        /// </summary>
        public double HUnQty { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCB_UnQualiFiedCheckBillSub  不合格审理单 表体
    /// </summary>
    public class ClsCB_UnQualiFiedCheckBillSub
    {
        #region Model

        public string HBatchNo { get; set; }
        public string HBillNo { get; set; }
        public double HCJMoney { get; set; }
        public string HCheckDate { get; set; }
        public string HCheckItemRemark { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        /// <summary>
        /// Bool members become 1 or 0 in ClsModelSql.Literal and default to false, written as 0,
        /// when never set.
        /// </summary>
        public bool HCloseType { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HEmpID { get; set; }
        public long HEntryID { get; set; }
        public long HGroupID { get; set; }
        public double HHSMoney { get; set; }
        public bool HHSType { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public long HPeriod { get; set; }
        public double HProcMoney { get; set; }
        public string HProcNo { get; set; }
        public double HQty { get; set; }
        public string HReason { get; set; }
        public string HReason1 { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        /// <summary>
        /// The four HSource members give the source bill's type and number as strings and its
        /// header and entry IDs as longs.
        /// </summary>
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public double HSunHao { get; set; }
        public string HType { get; set; }
        public double HUnQty { get; set; }
        public string HUnQualiFied { get; set; }
        public double HUnRate { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }
}
