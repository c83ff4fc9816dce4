/*
 * Warehouse setting model adding HBarCode, HhgNumber and a long HProcID to ClsGy_Base_Model; it
 * holds data only.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_Warehouse_Model  仓库设置
    /// </summary>
    public class ClsK3_Warehouse_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public long HProcID { get; set; }
        public string HhgNumber { get; set; }

        #endregion Model
    }
}
