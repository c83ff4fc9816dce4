using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_CusStatus_Model  客户状态设置
    /// </summary>
    public class ClsGy_CusStatus_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
