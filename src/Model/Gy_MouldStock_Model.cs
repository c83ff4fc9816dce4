/*
 * Extends ClsGy_Base_Model with a single HAddress string, null until assigned, and no behaviour.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_MouldStock_Model  仓库设置
    /// </summary>
    public class ClsGy_MouldStock_Model : ClsGy_Base_Model
    {
        #region Model

        public string HAddress { get; set; }

        #endregion Model
    }
}
