using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_SettleStyle_Model  K3结算方式扩展设置
    /// </summary>
    public class ClsK3_SettleStyle_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
