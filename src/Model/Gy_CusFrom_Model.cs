using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_CusFrom_Model  客户来源
    /// </summary>
    public class ClsGy_CusFrom_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
