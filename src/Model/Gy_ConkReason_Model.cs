/*
 * Extends ClsGy_Base_Model with one free-text HExplanation property and no behaviour.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ConkReason_Model  故障原因设置
    /// </summary>
    public class ClsGy_ConkReason_Model : ClsGy_Base_Model
    {
        #region Model

        public string HExplanation { get; set; }

        #endregion Model
    }
}
