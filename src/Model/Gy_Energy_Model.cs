using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Energy_Model  能源项目设置
    /// </summary>
    public class ClsGy_Energy_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
