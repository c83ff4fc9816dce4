using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ComType_Model  公司类型设置
    /// </summary>
    public class ClsGy_ComType_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
