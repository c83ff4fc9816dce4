/*
 * Declares the same property names as ClsGy_MatePriceCus_Model, but its begin, end, make and check
 * dates are strings rather than DateTime. Values are stored as given, with no checks or
 * derivation.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_MatePriceProperty_Model  采购价格资料设置
    /// </summary>
    public class ClsGy_MatePriceProperty_Model : ClsGy_Base_Model
    {
        #region Model

        /// <summary>
        /// Because these dates are text, comparing them as strings follows character order, not
        /// calendar order. For example, "9/1" sorts after "10/1".
        /// </summary>
        public string HBeginDate { get; set; }
        public double HBeginQty { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public long HCurID { get; set; }
        public string HEndDate { get; set; }
        public double HEndQty { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        /// <summary>
        /// HPrice is a double, so it is subject to binary floating-point rounding, and HUsed
        /// defaults to false.
        /// </summary>
        public double HPrice { get; set; }
        public long HRelationID { get; set; }
        public string HType { get; set; }
        public long HUnitID { get; set; }
        public bool HUsed { get; set; }

        #endregion Model
    }
}
