using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_User_Model  K3用户设置
    /// </summary>
    public class ClsK3_User_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
