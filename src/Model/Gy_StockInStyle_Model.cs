using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_StockInStyle_Model  入库类型设置
    /// </summary>
    public class ClsGy_StockInStyle_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
