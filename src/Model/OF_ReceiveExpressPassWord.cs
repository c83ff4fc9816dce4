/*
 * Adds two string properties, HExpressPsd and HUserName, to whatever ClsGy_Base_Model declares.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsOF_ReceiveExpressPassWord  收件密码设置
    /// </summary>
    public class ClsOF_ReceiveExpressPassWord : ClsGy_Base_Model
    {
        #region Model

        public string HExpressPsd { get; set; }
        public string HUserName { get; set; }

        #endregion Model
    }
}
