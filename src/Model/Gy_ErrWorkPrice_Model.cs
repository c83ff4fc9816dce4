/*
 * Adds a single double HPayMoney, which starts at zero and is not validated.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ErrWorkPrice_Model  异常工价设置
    /// </summary>
    public class ClsGy_ErrWorkPrice_Model : ClsGy_Base_Model
    {
        #region Model

        public double HPayMoney { get; set; }

        #endregion Model
    }
}
