/*
 * Holds one bill's data as plain auto-properties with no logic. HMaterName, HMaterModel, HQty,
 * HVolume and HWeight sit on the header itself, beside the maker, checker, close and HCheck*
 * fields. HDate and HOutComDate are DateTime and default to DateTime.MinValue. The other dates are
 * strings that default to null.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsOF_GoodsPassBillMain  物品放行单 表头
    /// </summary>
    public class ClsOF_GoodsPassBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public int HBillStatus { get; set; }
        public string HBillSubType { get; set; }
        public string HBillType { get; set; }
        public string HCheckDate { get; set; }
        public long HCheckFlowID { get; set; }
        public long HCheckItemNextID { get; set; }
        public long HCheckItemNowID { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }
        public long HInterID { get; set; }
        public string HMainSourceBillNo { get; set; }
        public string HMainSourceBillType { get; set; }
        public long HMainSourceEntryID { get; set; }
        public long HMainSourceInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public string HMaterModel { get; set; }
        public string HMaterName { get; set; }
        /// <summary>
        /// Because this is a DateTime, an unset value is DateTime.MinValue rather than null, so
        /// code that must detect "not set" has to test for that value.
        /// </summary>
        public DateTime HOutComDate { get; set; }
        public long HPeriod { get; set; }
        /// <summary>
        /// HQty, HVolume and HWeight are doubles that default to 0 and are not checked for sign or
        /// range here.
        /// </summary>
        public double HQty { get; set; }
        public string HReason { get; set; }
        public string HRemark { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public double HVolume { get; set; }
        public double HWeight { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsOF_GoodsPassBillSub  物品放行单 表体
    /// </summary>
    public class ClsOF_GoodsPassBillSub
    {
        #region Model


        #endregion Model
    }
}
