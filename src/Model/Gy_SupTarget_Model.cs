/*
 * Extends ClsGy_Base_Model with a single HType string whose values are not restricted here.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SupTarget_Model  供应商指标设置
    /// </summary>
    public class ClsGy_SupTarget_Model : ClsGy_Base_Model
    {
        #region Model

        public string HType { get; set; }

        #endregion Model
    }
}
