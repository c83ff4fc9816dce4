/*
 * Customer record that adds contact, address, banking, tax, credit and usage fields to
 * ClsGy_Base_Model. References to other records are plain long IDs (HAreaID, HCurID, HCusTypeID,
 * HEmpID, HCreditLevelID, HSSID) that default to zero. No value in the class is checked or derived
 * from another.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Customer_Model  客户设置
    /// </summary>
    public class ClsGy_Customer_Model : ClsGy_Base_Model
    {
        #region Model

        public string HAddress { get; set; }
        public long HAreaID { get; set; }
        public string HBank { get; set; }
        public string HBankAccount { get; set; }
        public string HCorMan { get; set; }
        /// <summary>
        /// The rating values are independent doubles: credit, maximum, forecast and both accrual
        /// ratings. None is computed from another here.
        /// </summary>
        public double HCountAccrualRating { get; set; }
        public string HCountry { get; set; }
        /// <summary>
        /// HCreditDate, HCreditRatingDate and HMaxCreditRatingDate are typed long, not DateTime, so
        /// no date parsing or formatting applies to them.
        /// </summary>
        public long HCreditDate { get; set; }
        public long HCreditLevelID { get; set; }
        public double HCreditRating { get; set; }
        public long HCreditRatingDate { get; set; }
        public long HCurID { get; set; }
        public string HCusStatus { get; set; }
        public long HCusTypeID { get; set; }
        public string HEmail { get; set; }
        public long HEmpID { get; set; }
        public string HEnglishAddress { get; set; }
        public string HEnglishName { get; set; }
        public string HFax { get; set; }
        public double HForecastCreditRating { get; set; }
        public string HLinkMan { get; set; }
        public string HLinkPhone { get; set; }
        public double HMaxCreditRating { get; set; }
        public long HMaxCreditRatingDate { get; set; }
        public string HMobilePhone { get; set; }
        public double HMonthUseQty { get; set; }
        public string HPostalCode { get; set; }
        public long HSSID { get; set; }
        public string HShortName { get; set; }
        public double HSubsidyAccrualRating { get; set; }
        public string HTaxNum { get; set; }
        public double HTaxRate { get; set; }

        #endregion Model
    }
}
