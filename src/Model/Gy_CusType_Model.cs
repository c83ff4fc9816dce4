using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_CusType_Model  客户分类设置
    /// </summary>
    public class ClsGy_CusType_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
