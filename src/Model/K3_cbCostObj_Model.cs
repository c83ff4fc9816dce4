using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_cbCostObj_Model  成本对象设置
    /// </summary>
    public class ClsK3_cbCostObj_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
