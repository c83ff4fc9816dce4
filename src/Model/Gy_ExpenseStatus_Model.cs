using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ExpenseStatus_Model  费用情况设置
    /// </summary>
    public class ClsGy_ExpenseStatus_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
