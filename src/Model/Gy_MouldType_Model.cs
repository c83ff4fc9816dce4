/*
 * Adds one HMakeTime string to ClsGy_Base_Model; being a string, it carries no parsed time value.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_MouldType_Model  模具分类设置
    /// </summary>
    public class ClsGy_MouldType_Model : ClsGy_Base_Model
    {
        #region Model

        public string HMakeTime { get; set; }

        #endregion Model
    }
}
