/*
 * Holds the forecast bill tagged _K3 as a header class and an entry class, with no logic. The
 * header holds the bill number, date and authorship. Each entry holds a customer, a material, a
 * unit, a double quantity and a pair of DateTime begin and end values. HInterID is the only key
 * field that both classes share.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_PPOrderBillMain_K3  预测单 表头
    /// </summary>
    public class ClsSc_PPOrderBillMain_K3
    {
        #region Model

        public string HBillNo { get; set; }
        public DateTime HDate { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSc_PPOrderBillSub_K3  预测单 表体
    /// </summary>
    public class ClsSc_PPOrderBillSub_K3
    {
        #region Model

        public DateTime HBeginDate { get; set; }
        public long HCusID { get; set; }
        public DateTime HEndDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        public double HQty { get; set; }
        public string HRemark { get; set; }
        public long HUnitID { get; set; }

        #endregion Model
    }
}
