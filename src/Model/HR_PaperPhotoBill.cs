/*
 * Holds a certificate record as a header class and a line class, both plain property bags with no
 * logic. They share HInterID, and the line adds HEntryID plus certificate, department, post,
 * message and source bill fields.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsHR_PaperPhotoBillMain  证照记录 表头
    /// </summary>
    public class ClsHR_PaperPhotoBillMain
    {
        #region Model

        /// <summary>
        /// Audit dates in the header, this one included, are strings, so an unset value is null;
        /// HDate alone is a DateTime and reads DateTime.MinValue when unset.
        /// </summary>
        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public int HBillStatus { get; set; }
        public string HBillSubType { get; set; }
        public string HBillType { get; set; }
        public string HCheckDate { get; set; }
        /// <summary>
        /// HCheckFlowID, HCheckItemNowID and HCheckItemNextID are long keys that read 0 until
        /// assigned.
        /// </summary>
        public long HCheckFlowID { get; set; }
        public long HCheckItemNextID { get; set; }
        public long HCheckItemNowID { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        /// <summary>
        /// HCloseType is a bool and is false on a new instance.
        /// </summary>
        public bool HCloseType { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HEmpID { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        /// <summary>
        /// HPeriod and HYear are separate longs; nothing here derives them from HDate.
        /// </summary>
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsHR_PaperPhotoBillSub  证照记录 表体
    /// </summary>
    public class ClsHR_PaperPhotoBillSub
    {
        #region Model

        public string HBDate { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public string HDept { get; set; }
        public string HEDate { get; set; }
        /// <summary>
        /// HEntryCloseDate is the line's only DateTime; HBDate, HEDate, HPaperDate and HMsgTime are
        /// strings.
        /// </summary>
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public string HMsgEndFlag { get; set; }
        public string HMsgFlag { get; set; }
        public string HMsgTime { get; set; }
        public string HMsgUser { get; set; }
        public string HPaperDate { get; set; }
        public string HPaperName { get; set; }
        public string HPaperNo { get; set; }
        public string HPaperStatus { get; set; }
        public string HPaperType { get; set; }
        public string HPost { get; set; }
        /// <summary>
        /// HRelationMoney and HRelationQty are doubles stored as given, never computed in this
        /// class.
        /// </summary>
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSend { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }

        #endregion Model
    }
}
