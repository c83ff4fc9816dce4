using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Factory_Model  车辆厂家设置
    /// </summary>
    public class ClsGy_Factory_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
