/*
 * Plain data holders for a purchase request: the header keeps the maker, checker, department,
 * employee and explanation, and each entry row keeps a material, unit, quantity, price and a
 * back-reference to a source bill. Both classes carry HInterID as a long.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCg_PORequestBillMain_K3  采购申请单 表头
    /// </summary>
    public class ClsCg_PORequestBillMain_K3
    {
        #region Model

        public string HBillNo { get; set; }
        public long HBillerID { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        /// <summary>
        /// HDate is a DateTime, so an unset header reads DateTime.MinValue, while HCheckDate and
        /// HMakeDate are strings and read null until set.
        /// </summary>
        public DateTime HDate { get; set; }
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }
        public string HExplanation { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCg_PORequestBillSub_K3  采购申请单 表体
    /// </summary>
    public class ClsCg_PORequestBillSub_K3
    {
        #region Model

        public DateTime HDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        public double HPrice { get; set; }
        public double HQty { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HUnitID { get; set; }

        #endregion Model
    }
}
