/*
 * Equipment setting model that adds only a string HBarCode to ClsGy_Base_Model.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_EquipFile_Model  设备设置
    /// </summary>
    public class ClsK3_EquipFile_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }

        #endregion Model
    }
}
