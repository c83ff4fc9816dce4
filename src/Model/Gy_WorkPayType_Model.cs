using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_WorkPayType_Model  工资类型设置
    /// </summary>
    public class ClsGy_WorkPayType_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
