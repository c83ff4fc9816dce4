using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Appeal_Model  投诉项目设置
    /// </summary>
    public class ClsGy_Appeal_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
