/*
 * Stock place setting model adding a string HBarCode and a long HSPGroupID to ClsGy_Base_Model.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_StockPlace_Model  仓位设置
    /// </summary>
    public class ClsK3_StockPlace_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public long HSPGroupID { get; set; }

        #endregion Model
    }
}
