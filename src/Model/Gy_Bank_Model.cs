/*
 * Adds two text properties, HBankNo and HBankNoName, which are set independently of each other.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Bank_Model  银行设置
    /// </summary>
    public class ClsGy_Bank_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBankNo { get; set; }
        public string HBankNoName { get; set; }

        #endregion Model
    }
}
