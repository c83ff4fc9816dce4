/*
 * Material setting model extending ClsGy_Base_Model with barcode, unit, model, decimal-place and
 * packaging price fields; it is a data holder only.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_Material_Model  物料设置
    /// </summary>
    public class ClsK3_Material_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        /// <summary>
        /// The packaging prices are double, so they default to 0 and carry binary floating-point
        /// rounding.
        /// </summary>
        public double HBigPackPrice { get; set; }
        public double HColorMidPackPrice { get; set; }
        public double HColorSmlPackPrice { get; set; }
        public long HMaterID { get; set; }
        public string HMaterNumber { get; set; }
        public string HModel { get; set; }
        public double HPaperCardPrice { get; set; }
        public bool HPhaseFlag { get; set; }
        public double HPlasticBagPrice { get; set; }
        public double HPlasticCardPrice { get; set; }
        /// <summary>
        /// HPriceDecimal and HQtyDecimal are longs and read 0 when unset.
        /// </summary>
        public long HPriceDecimal { get; set; }
        public long HProcID { get; set; }
        public long HQtyDecimal { get; set; }
        /// <summary>
        /// HUnitID, HUnitName and HUnitNumber are stored side by side; nothing here keeps them
        /// consistent.
        /// </summary>
        public long HUnitID { get; set; }
        public string HUnitName { get; set; }
        public string HUnitNumber { get; set; }
        public double HWhiteMidPackPrice { get; set; }
        public double HWhiteSmlPackPrice { get; set; }
        public string HhgNumber { get; set; }

        #endregion Model
    }
}
