/*
 * Header and row classes for a bill of materials, neither deriving from ClsGy_Base_Model. Both
 * carry HInterID, and the row adds HEntryID. The classes hold no reference or collection linking
 * one to the other, so pairing rows with a header is left to callers. HDate is the header's only
 * DateTime; its other dates are strings.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsGy_ICBomBillMain_K3  生产BOM 表头
    /// </summary>
    public class ClsGy_ICBomBillMain_K3
    {
        #region Model

        public string HBillNo { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public DateTime HDate { get; set; }
        public long HInterID { get; set; }
        public string HJump { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public long HParentID { get; set; }
        /// <summary>
        /// HProdRate and HQty are doubles set independently, and nothing here scales one by the
        /// other.
        /// </summary>
        public double HProdRate { get; set; }
        public double HQty { get; set; }
        public string HRemark { get; set; }
        public string HStatus { get; set; }
        public long HUnitID { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public string HVersion { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsGy_ICBomBillSub_K3  生产BOM 表体
    /// </summary>
    public class ClsGy_ICBomBillSub_K3
    {
        #region Model

        public string HChildType { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        public long HProcID { get; set; }
        public double HQty { get; set; }
        /// <summary>
        /// HQty, HRelQty and HWasteRate are separate doubles. The waste rate is not applied to
        /// either quantity within this class.
        /// </summary>
        public double HRelQty { get; set; }
        public string HRemark { get; set; }
        /// <summary>
        /// HRemark through HRemark4 are four free-text slots that this class gives no fixed
        /// meaning.
        /// </summary>
        public string HRemark2 { get; set; }
        public string HRemark3 { get; set; }
        public string HRemark4 { get; set; }
        public long HSPID { get; set; }
        public long HUnitID { get; set; }
        public double HWasteRate { get; set; }
        public long HWhID { get; set; }

        #endregion Model
    }
}
