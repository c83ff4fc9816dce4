using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_EvaluateStatus_Model  评价情况设置
    /// </summary>
    public class ClsGy_EvaluateStatus_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
