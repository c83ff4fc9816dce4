using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_MaterTrait_Model  物料特性设置
    /// </summary>
    public class ClsGy_MaterTrait_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
