/*
 * Extends ClsGy_Base_Model with a single HAddress text property and no logic.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_AreaUser_Model  小区设置
    /// </summary>
    public class ClsGy_AreaUser_Model : ClsGy_Base_Model
    {
        #region Model

        public string HAddress { get; set; }

        #endregion Model
    }
}
