/*
 * A header and body pair of plain data classes for one bill. The header holds HEquipID with an
 * HBeginDate and HEndDate span, plus the maker, checker, close and HCheck* fields. Each body row
 * names a material, a unit and a manager both by long ID and by string number, and records HQty
 * next to HQtyMust. No property is derived, so the pairs and quantities stay consistent only if
 * the filling code keeps them so.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSb_EquipMaintainBillMain  设备保养记录 表头
    /// </summary>
    public class ClsSb_EquipMaintainBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        /// <summary>
        /// HBeginDate and HEndDate default to DateTime.MinValue and are not checked for order.
        /// </summary>
        public DateTime HBeginDate { get; set; }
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
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public DateTime HEndDate { get; set; }
        public long HEquipID { get; set; }
        public string HExplanation { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HPeriod { get; set; }
        public string HPlanNo { get; set; }
        public string HRemark { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSb_EquipMaintainBillSub  设备保养记录 表体
    /// </summary>
    public class ClsSb_EquipMaintainBillSub
    {
        #region Model

        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        /// <summary>
        /// HManagerID and HManagerNumber, like the material and unit pairs below, are two stored
        /// values; changing one does not change the other.
        /// </summary>
        public long HManagerID { get; set; }
        public string HManagerNumber { get; set; }
        public long HMaterID { get; set; }
        public string HMaterNumber { get; set; }
        /// <summary>
        /// HQty and HQtyMust are independent doubles, and no gap between them is computed here, so
        /// a row may show HQty above, below or equal to HQtyMust.
        /// </summary>
        public double HQty { get; set; }
        public double HQtyMust { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        /// <summary>
        /// HUnitID and HUnitNumber read 0 and null on a new row until assigned.
        /// </summary>
        public long HUnitID { get; set; }
        public string HUnitNumber { get; set; }

        #endregion Model
    }
}
