/*
 * Unit group setting model extending ClsGy_Base_Model with HBarCode, HhgNumber, and an HUnitID
 * plus HUnitName pair that this class does not keep in step.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_UnitGroup_Model  计量单位组设置
    /// </summary>
    public class ClsK3_UnitGroup_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public long HUnitID { get; set; }
        public string HUnitName { get; set; }
        public string HhgNumber { get; set; }

        #endregion Model
    }
}
