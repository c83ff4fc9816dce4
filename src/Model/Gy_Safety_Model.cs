using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Safety_Model  安全项目设置
    /// </summary>
    public class ClsGy_Safety_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
