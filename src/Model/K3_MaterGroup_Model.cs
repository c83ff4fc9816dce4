/*
 * Material parent group model adding string HBarCode and HhgNumber to ClsGy_Base_Model; it holds
 * data only.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_MaterGroup_Model  物料上级组
    /// </summary>
    public class ClsK3_MaterGroup_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public string HhgNumber { get; set; }

        #endregion Model
    }
}
