/*
 * Header and entry records for a sample request bill, with no behaviour. The header mixes long
 * ids, string audit and schedule dates, and a DateTime HDate. Entries repeat the same link fields
 * (HInterID, HEntryID and the HSource group) as the other entry classes.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsXs_SeSampleBillMain  样品需求单 表头
    /// </summary>
    public class ClsXs_SeSampleBillMain
    {
        #region Model

        public string HAddress { get; set; }
        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public string HCarryWay { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public string HConsignDate { get; set; }
        public long HCusID { get; set; }
        /// <summary>
        /// HDate is the only DateTime here; HRequstDate and HConsignDate are strings, so comparing
        /// them with HDate needs a conversion such as ClsPub.isDate.
        /// </summary>
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }
        public long HInterID { get; set; }
        public long HLinkManID { get; set; }
        public string HLinkPhone { get; set; }
        /// <summary>
        /// HLogo is a bool. Filled through ClsPub.isBool, "1" and "True" become true, while "", "0"
        /// and "abc" become false.
        /// </summary>
        public bool HLogo { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public string HPackNeed { get; set; }
        public long HPeriod { get; set; }
        public long HReceDeptID { get; set; }
        public string HRemark { get; set; }
        public string HRequstDate { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsXs_SeSampleBillSub  样品需求单 表体
    /// </summary>
    public class ClsXs_SeSampleBillSub
    {
        #region Model

        /// <summary>
        /// Entries carry both numeric ids (HMaterID, HUnitID, HSecUnitID) and text numbers
        /// (HMaterNumber, HUnitNumber, HSecUnitNumber). Nothing here keeps each pair in sync.
        /// </summary>
        public string HColor { get; set; }
        public string HDispose { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        public string HMaterNumber { get; set; }
        public double HOtherQty { get; set; }
        public double HQty { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public double HSecQty { get; set; }
        public long HSecUnitID { get; set; }
        public string HSecUnitNumber { get; set; }
        /// <summary>
        /// HSecUnitRate, HQty, HSecQty and HOtherQty are independent doubles; no conversion between
        /// units is computed in this class.
        /// </summary>
        public double HSecUnitRate { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HUnitID { get; set; }
        public string HUnitNumber { get; set; }

        #endregion Model
    }
}
