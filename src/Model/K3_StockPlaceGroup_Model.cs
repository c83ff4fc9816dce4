using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_StockPlaceGroup_Model  仓位组设置
    /// </summary>
    public class ClsK3_StockPlaceGroup_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
