/*
 * Extends ClsGy_Base_Model with a material kept both as HMaterID and as HMaterNumber, plus the int
 * counts HMinQty and HPullQty. HUseFlag is a string rather than a bool, so its allowed values are
 * not fixed here.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_PullCard_Model  拉动卡设置
    /// </summary>
    public class ClsGy_PullCard_Model : ClsGy_Base_Model
    {
        #region Model

        public long HAreaID { get; set; }
        public string HMaterDesc { get; set; }
        public long HMaterID { get; set; }
        public string HMaterNumber { get; set; }
        public int HMaterType { get; set; }
        public int HMinQty { get; set; }
        public int HPullQty { get; set; }
        public string HUseFlag { get; set; }

        #endregion Model
    }
}
