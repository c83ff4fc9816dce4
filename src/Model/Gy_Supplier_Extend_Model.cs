/*
 * Adds HUserID and HPassWord strings to ClsGy_Base_Model, and both hold whatever text the caller
 * assigns.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Supplier_Extend_Model  供应商扩展设置
    /// </summary>
    public class ClsGy_Supplier_Extend_Model : ClsGy_Base_Model
    {
        #region Model

        public string HPassWord { get; set; }
        public string HUserID { get; set; }

        #endregion Model
    }
}
