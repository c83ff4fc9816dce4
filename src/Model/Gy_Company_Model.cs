/*
 * Company record that adds address, contact, banking, registration and tax fields to
 * ClsGy_Base_Model. Every added property is a string, so values such as codes and phone numbers
 * keep their exact text, including leading zeros.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Company_Model  企业设置
    /// </summary>
    public class ClsGy_Company_Model : ClsGy_Base_Model
    {
        #region Model

        public string HAddress { get; set; }
        public string HBank { get; set; }
        public string HBankAccount { get; set; }
        public string HBusinessLicence { get; set; }
        public string HEmail { get; set; }
        public string HFax { get; set; }
        public string HLinkMan { get; set; }
        public string HLinkPhone { get; set; }
        /// <summary>
        /// HMakeTime is a string here, unlike the DateTime HMakeTime in several other models.
        /// </summary>
        public string HMakeTime { get; set; }
        public string HMobilePhone { get; set; }
        public string HOrganizationCode { get; set; }
        public string HPostalCode { get; set; }
        public string HShortName { get; set; }
        public string HSocialCreditCode { get; set; }
        public string HTaxNum { get; set; }

        #endregion Model
    }
}
