/*
 * Adds a single HMakeTime string to ClsGy_Base_Model, matching ClsGy_MouldType_Model and
 * ClsGy_WorkTool_Model.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_WorkEquipment_Model  加工设备设置
    /// </summary>
    public class ClsGy_WorkEquipment_Model : ClsGy_Base_Model
    {
        #region Model

        public string HMakeTime { get; set; }

        #endregion Model
    }
}
