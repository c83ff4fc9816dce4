using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_InnerMaterial_Model  填充材质
    /// </summary>
    public class ClsGy_InnerMaterial_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
