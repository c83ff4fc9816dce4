using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_StockPlaceWeight_Model  等量分类设置
    /// </summary>
    public class ClsK3_StockPlaceWeight_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
