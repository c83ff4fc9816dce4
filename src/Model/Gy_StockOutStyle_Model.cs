using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_StockOutStyle_Model  出库类型设置
    /// </summary>
    public class ClsGy_StockOutStyle_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
