/*
 * Extends ClsGy_Base_Model with card, area and material fields. HMaterID and HMaterNumber are set
 * separately, and no lookup ties one to the other.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_AddressCard_Model  地址卡设置
    /// </summary>
    public class ClsGy_AddressCard_Model : ClsGy_Base_Model
    {
        #region Model

        public long HAreaID { get; set; }
        public string HCardNo { get; set; }
        public string HDescription { get; set; }
        /// <summary>
        /// HMakeDate is text, so whatever date format a caller stores is kept unchanged.
        /// </summary>
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public string HMaterDesc { get; set; }
        public long HMaterID { get; set; }
        public string HMaterNumber { get; set; }
        public string HUseFlag { get; set; }
        public string HVersionNum { get; set; }

        #endregion Model
    }
}
