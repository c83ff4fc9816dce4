/*
 * Person record extending ClsGy_Base_Model with identity, contact, address, banking and status
 * fields. Every added property is a string, and the class has no methods.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Dweller_Model  居民设置
    /// </summary>
    public class ClsGy_Dweller_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBank { get; set; }
        public string HBankAccount { get; set; }
        /// <summary>
        /// The date-like fields, HBirthDay, HContactDate, HMadeDate and HMakeTime, are strings, so
        /// any format is accepted on assignment.
        /// </summary>
        public string HBirthDay { get; set; }
        public string HBlighty { get; set; }
        public string HBlightyType { get; set; }
        public string HContactDate { get; set; }
        public string HEmail { get; set; }
        public string HGovStatus { get; set; }
        public string HHomeAdd { get; set; }
        public string HIDCard { get; set; }
        public string HKnowLev { get; set; }
        public string HLinkPhone { get; set; }
        public string HMadeDate { get; set; }
        public string HMakeTime { get; set; }
        public string HMarr { get; set; }
        public string HMobilePhone { get; set; }
        public string HNation { get; set; }
        public string HNowAdd { get; set; }
        public string HSex { get; set; }

        #endregion Model
    }
}
