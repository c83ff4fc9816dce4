using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SupType_Model  供应商分类设置
    /// </summary>
    public class ClsGy_SupType_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
