/*
 * Unit setting model adding string HBarCode and HhgNumber to ClsGy_Base_Model, with no behavior.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_Unit_Model  计量单位设置
    /// </summary>
    public class ClsK3_Unit_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public string HhgNumber { get; set; }

        #endregion Model
    }
}
