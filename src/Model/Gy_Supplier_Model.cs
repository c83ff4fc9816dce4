/*
 * Extends ClsGy_Base_Model with plain contact, bank and tax fields, all auto-properties without
 * logic. HTaxRate is a double, so whether it holds a fraction or a percent is settled by the code
 * that reads and writes it. HAreaID, HCurID and HSSID are long links that read zero until set, and
 * every text field starts as null.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Supplier_Model  供应商设置
    /// </summary>
    public class ClsGy_Supplier_Model : ClsGy_Base_Model
    {
        #region Model

        public string HAddress { get; set; }
        public long HAreaID { get; set; }
        public string HBank { get; set; }
        public string HBankAccount { get; set; }
        public string HCorMan { get; set; }
        public string HCountry { get; set; }
        public long HCurID { get; set; }
        public string HEmail { get; set; }
        public string HEnglishAddress { get; set; }
        public string HEnglishName { get; set; }
        public string HFax { get; set; }
        public string HLinkMan { get; set; }
        public string HLinkPhone { get; set; }
        public string HMobilePhone { get; set; }
        public string HPostalCode { get; set; }
        public long HSSID { get; set; }
        public string HShortName { get; set; }
        public string HTaxNum { get; set; }
        public double HTaxRate { get; set; }

        #endregion Model
    }
}
