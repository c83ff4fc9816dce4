/*
 * Extends ClsGy_Base_Model with the long links HDeptID, HGroupID, HGroupK3ID, HCenterID, HProcID
 * and HRelationID. HWorkTimes, HMaxWorkTimes, HOverTimes and HMinAdd are independent doubles, and
 * nothing here keeps HWorkTimes within HMaxWorkTimes. HClassCount is a long that is zero when
 * unset.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Source_Model  生产资源设置
    /// </summary>
    public class ClsGy_Source_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public long HCenterID { get; set; }
        public long HClassCount { get; set; }
        public long HDeptID { get; set; }
        public long HEquipFileID_K3 { get; set; }
        public long HGroupID { get; set; }
        public long HGroupK3ID { get; set; }
        public double HMaxWorkTimes { get; set; }
        public double HMinAdd { get; set; }
        public double HOverTimes { get; set; }
        public long HProcID { get; set; }
        public long HRelationID { get; set; }
        public string HType { get; set; }
        public double HWorkTimes { get; set; }

        #endregion Model
    }
}
