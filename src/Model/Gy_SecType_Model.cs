using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SecType_Model  服务类型设置
    /// </summary>
    public class ClsGy_SecType_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
