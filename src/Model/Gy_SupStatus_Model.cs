using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SupStatus_Model  供应商等级设置
    /// </summary>
    public class ClsGy_SupStatus_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
