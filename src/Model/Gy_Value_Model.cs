using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Value_Model  产值项目设置
    /// </summary>
    public class ClsGy_Value_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
