using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_MaterType_Model  物料分类设置
    /// </summary>
    public class ClsGy_MaterType_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
