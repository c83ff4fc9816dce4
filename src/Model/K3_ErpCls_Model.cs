/*
 * Material property model adding two strings, HBarCode and HhgNumber, to ClsGy_Base_Model, with no
 * logic.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_ErpCls_Model  物料属性
    /// </summary>
    public class ClsK3_ErpCls_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public string HhgNumber { get; set; }

        #endregion Model
    }
}
