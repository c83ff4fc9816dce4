/*
 * Extends ClsGy_Base_Model with plain fields. HContractBDate, HContractEDate and HMasterBirthDay
 * are DateTime values that default to DateTime.MinValue. HContractYear and HAge are stored on
 * their own, and nothing here derives them from those dates, so callers keep them consistent.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Room_Model  业户设置
    /// </summary>
    public class ClsGy_Room_Model : ClsGy_Base_Model
    {
        #region Model

        public long HAge { get; set; }
        public long HBuildingID { get; set; }
        public DateTime HContractBDate { get; set; }
        public DateTime HContractEDate { get; set; }
        public long HContractYear { get; set; }
        public string HEmail { get; set; }
        public string HLinkPhone { get; set; }
        public DateTime HMasterBirthDay { get; set; }
        public string HMasterCard { get; set; }
        public string HMasterName { get; set; }
        public string HMobilePhone { get; set; }
        public string HPayType { get; set; }
        public bool HPublic { get; set; }
        public string HType { get; set; }

        #endregion Model
    }
}
