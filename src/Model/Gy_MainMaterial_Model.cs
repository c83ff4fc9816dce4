using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_MainMaterial_Model  材质
    /// </summary>
    public class ClsGy_MainMaterial_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
