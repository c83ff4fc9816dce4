/*
 * Adds HExchangeRate as a double and HScale as a long; neither is range-checked.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Currency_Model  货币设置
    /// </summary>
    public class ClsGy_Currency_Model : ClsGy_Base_Model
    {
        #region Model

        public double HExchangeRate { get; set; }
        public long HScale { get; set; }

        #endregion Model
    }
}
