/*
 * Extends ClsGy_Base_Model with one HBarCode text property and nothing else.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ErrType_Model  异常类型设置
    /// </summary>
    public class ClsGy_ErrType_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }

        #endregion Model
    }
}
