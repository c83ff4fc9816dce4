using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SellStep_Model  销售阶段设置
    /// </summary>
    public class ClsGy_SellStep_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
