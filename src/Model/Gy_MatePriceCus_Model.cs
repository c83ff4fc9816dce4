/*
 * Price record extending ClsGy_Base_Model with material, unit, currency and HRelationID links, a
 * price, date and quantity bounds, an HUsed flag and maker/checker stamps. Its dates are DateTime,
 * so unset ones read as DateTime.MinValue.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_MatePriceCus_Model  销售价格资料设置
    /// </summary>
    public class ClsGy_MatePriceCus_Model : ClsGy_Base_Model
    {
        #region Model

        /// <summary>
        /// The date range and the quantity range are independent fields. Nothing here checks
        /// HBeginQty against HEndQty or HBeginDate against HEndDate.
        /// </summary>
        public DateTime HBeginDate { get; set; }
        public double HBeginQty { get; set; }
        public DateTime HCheckDate { get; set; }
        public string HChecker { get; set; }
        public long HCurID { get; set; }
        public DateTime HEndDate { get; set; }
        public double HEndQty { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public DateTime HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public double HPrice { get; set; }
        public long HRelationID { get; set; }
        public string HType { get; set; }
        public long HUnitID { get; set; }
        public bool HUsed { get; set; }

        #endregion Model
    }
}
