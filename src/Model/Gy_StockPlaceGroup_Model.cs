/*
 * Extends ClsGy_Base_Model with one long HWHID, which defaults to zero when never assigned.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_StockPlaceGroup_Model  仓位组设置
    /// </summary>
    public class ClsGy_StockPlaceGroup_Model : ClsGy_Base_Model
    {
        #region Model

        public long HWHID { get; set; }

        #endregion Model
    }
}
