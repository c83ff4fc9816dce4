using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_AppealType_Model  投诉分类设置
    /// </summary>
    public class ClsGy_AppealType_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
