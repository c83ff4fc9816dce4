/*
 * Adds two doubles, HMadeMoney and HStdPay, with no rounding or range checks in this class.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_EquipMent_Model  设备设置
    /// </summary>
    public class ClsGy_EquipMent_Model : ClsGy_Base_Model
    {
        #region Model

        public double HMadeMoney { get; set; }
        public double HStdPay { get; set; }

        #endregion Model
    }
}
