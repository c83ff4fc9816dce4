/*
 * Extends ClsGy_Base_Model with HAddress and HPhone strings and an HEmpID link that is zero when
 * unset.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Warehouse_Model  仓库设置
    /// </summary>
    public class ClsGy_Warehouse_Model : ClsGy_Base_Model
    {
        #region Model

        public string HAddress { get; set; }
        public long HEmpID { get; set; }
        public string HPhone { get; set; }

        #endregion Model
    }
}
