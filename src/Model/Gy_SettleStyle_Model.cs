using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SettleStyle_Model  结算方式设置
    /// </summary>
    public class ClsGy_SettleStyle_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
