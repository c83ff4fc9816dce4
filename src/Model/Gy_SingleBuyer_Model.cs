/*
 * Extends ClsGy_Base_Model with contact fields. HAge is a separate long, not derived from
 * HBirthDay, whose DateTime default is DateTime.MinValue. HSex and HUseFlag are free strings, so
 * their allowed values are set by the code that fills them.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SingleBuyer_Model  个人买家设置
    /// </summary>
    public class ClsGy_SingleBuyer_Model : ClsGy_Base_Model
    {
        #region Model

        public string HAddress { get; set; }
        public long HAge { get; set; }
        public long HAreaUserID { get; set; }
        public DateTime HBirthDay { get; set; }
        public string HBuildingNo { get; set; }
        public string HEmail { get; set; }
        public long HEmpID { get; set; }
        public string HIDCard { get; set; }
        public string HLinkPhone { get; set; }
        public string HQQ { get; set; }
        public string HRoomNo { get; set; }
        public string HSex { get; set; }
        public string HUseFlag { get; set; }

        #endregion Model
    }
}
