/*
 * Adds a long HSPGroupID and a bool HStandard, which is false by default, to ClsGy_Base_Model.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_StockPlace_Model  仓位设置
    /// </summary>
    public class ClsGy_StockPlace_Model : ClsGy_Base_Model
    {
        #region Model

        public long HSPGroupID { get; set; }
        public bool HStandard { get; set; }

        #endregion Model
    }
}
