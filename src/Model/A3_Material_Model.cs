/*
 * Adds string HBarCode and HModel to the members inherited from ClsGy_Base_Model.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsA3_Material_Model  物料设置
    /// </summary>
    public class ClsA3_Material_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public string HModel { get; set; }

        #endregion Model
    }
}
