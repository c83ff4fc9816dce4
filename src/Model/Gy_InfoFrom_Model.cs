using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_InfoFrom_Model  情报来源设置
    /// </summary>
    public class ClsGy_InfoFrom_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
