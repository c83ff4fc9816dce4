/*
 * Extends ClsGy_Base_Model with HSourceID, HCenterID, HProcID and HEquipFileID_K3 as long links,
 * plus HBarCode and a free-form HType string, and holds no logic.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SourceSub_Model  生产子资源设置 表体
    /// </summary>
    public class ClsGy_SourceSub_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public long HCenterID { get; set; }
        public long HEquipFileID_K3 { get; set; }
        public long HProcID { get; set; }
        public long HSourceID { get; set; }
        public string HType { get; set; }

        #endregion Model
    }
}
