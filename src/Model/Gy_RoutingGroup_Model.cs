using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_RoutingGroup_Model  工艺路线大类设置
    /// </summary>
    public class ClsGy_RoutingGroup_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
