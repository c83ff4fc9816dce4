using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_CusLevel_Model  客户等级设置
    /// </summary>
    public class ClsGy_CusLevel_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
