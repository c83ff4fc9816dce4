/*
 * Adds a double HRate, which defaults to zero, and a bool HStandard to ClsGy_Base_Model.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Unit_Model  计量单位设置
    /// </summary>
    public class ClsGy_Unit_Model : ClsGy_Base_Model
    {
        #region Model

        public double HRate { get; set; }
        public bool HStandard { get; set; }

        #endregion Model
    }
}
