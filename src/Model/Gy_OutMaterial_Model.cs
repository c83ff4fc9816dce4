using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_OutMaterial_Model  包面材质
    /// </summary>
    public class ClsGy_OutMaterial_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
