/*
 * Extends ClsGy_Base_Model with one HEnglishName string, which stays null until a caller sets it.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_PaymentMode_Model  支付方式
    /// </summary>
    public class ClsGy_PaymentMode_Model : ClsGy_Base_Model
    {
        #region Model

        public string HEnglishName { get; set; }

        #endregion Model
    }
}
