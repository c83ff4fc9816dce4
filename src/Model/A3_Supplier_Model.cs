/*
 * Adds only an HBarCode string to the inherited base code-record fields.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsA3_Supplier_Model  供应商设置
    /// </summary>
    public class ClsA3_Supplier_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }

        #endregion Model
    }
}
