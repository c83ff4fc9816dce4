/*
 * A header class and a body class for one bill that hold data only. The header carries the
 * HCheckFlowID, HCheckItemNowID and HCheckItemNextID values and an HMainSource* group. Each body
 * row carries building, dorm, house-type, person and phone details with its own HSource* group.
 * Every long, double and bool starts at 0 or false and every string at null, so an unset value and
 * a real zero look the same to readers.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsOF_EmpTempRoomQuitBillMain  临时入住退房表 表头
    /// </summary>
    public class ClsOF_EmpTempRoomQuitBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public int HBillStatus { get; set; }
        public string HBillSubType { get; set; }
        public string HBillType { get; set; }
        public string HCheckDate { get; set; }
        /// <summary>
        /// The three HCheck* IDs are independent longs; nothing here keeps HCheckItemNowID and
        /// HCheckItemNextID consistent with HCheckFlowID.
        /// </summary>
        public long HCheckFlowID { get; set; }
        public long HCheckItemNextID { get; set; }
        public long HCheckItemNowID { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        /// <summary>
        /// HCloseType is a bool while HCloseDate and HCloseMan are strings; this class does not
        /// keep them in step.
        /// </summary>
        public bool HCloseType { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HInterID { get; set; }
        public long HKeepID { get; set; }
        /// <summary>
        /// The HMainSource* group holds a number, type, inter ID and entry ID on the header, and
        /// each body row has its own HSource* group with the same four parts.
        /// </summary>
        public string HMainSourceBillNo { get; set; }
        public string HMainSourceBillType { get; set; }
        public long HMainSourceEntryID { get; set; }
        public long HMainSourceInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HManagerID { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public string HRequestNote { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsOF_EmpTempRoomQuitBillSub  临时入住退房表 表体
    /// </summary>
    public class ClsOF_EmpTempRoomQuitBillSub
    {
        #region Model

        /// <summary>
        /// HBuildingID, HDormID and HHouseTypeID are plain long IDs; 0 is what a row holds when
        /// they are not set.
        /// </summary>
        public long HBuildingID { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public string HCompName { get; set; }
        public long HDeptID { get; set; }
        public long HDormID { get; set; }
        public string HEmpName { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HHouseTypeID { get; set; }
        public long HInterID { get; set; }
        /// <summary>
        /// A free string with no format check here.
        /// </summary>
        public string HLinkPhone { get; set; }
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
