/*
 * Adds two strings, HCIQNo and HEngName, to ClsGy_Base_Model, and both are null until set.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Port_Model  港口设置
    /// </summary>
    public class ClsGy_Port_Model : ClsGy_Base_Model
    {
        #region Model

        public string HCIQNo { get; set; }
        public string HEngName { get; set; }

        #endregion Model
    }
}
