using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_RoutingFlow_Model  工艺流设置
    /// </summary>
    public class ClsGy_RoutingFlow_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
