/*
 * Employee setting model extending ClsGy_Base_Model with personal, contract, payroll, insurance
 * and card-expiry fields as plain auto-properties. Dates here are DateTime, so an unassigned one
 * reads DateTime.MinValue rather than null, and numeric amounts and rates are double.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_Employee_Model  职员设置
    /// </summary>
    public class ClsK3_Employee_Model : ClsGy_Base_Model
    {
        #region Model

        public string HArchivesNo { get; set; }
        public string HBank { get; set; }
        public string HBankAccount { get; set; }
        public double HBasePay { get; set; }
        public DateTime HBirthDay { get; set; }
        /// <summary>
        /// The foreign keys HCTPrjID, HDeptID, HDormID, HGroupID, HPostID and HWorkTypeID are long
        /// and read 0 when unset.
        /// </summary>
        public long HCTPrjID { get; set; }
        public DateTime HCheckCardEDate { get; set; }
        public DateTime HContractBDate { get; set; }
        public DateTime HContractEDate { get; set; }
        /// <summary>
        /// HContractYear is a string, not a number, even though it sits beside the DateTime
        /// contract dates.
        /// </summary>
        public string HContractYear { get; set; }
        public long HDeptID { get; set; }
        public DateTime HDimissionDate { get; set; }
        public string HDimissionReason { get; set; }
        public long HDormID { get; set; }
        public double HDrydock { get; set; }
        public string HEmail { get; set; }
        public double HEmpRate { get; set; }
        public string HEmpType { get; set; }
        public double HExamRate { get; set; }
        public string HFax { get; set; }
        public long HGroupID { get; set; }
        public DateTime HHealthCardEDate { get; set; }
        public string HHomeAdd { get; set; }
        public string HIDCard { get; set; }
        public DateTime HInComDate { get; set; }
        public double HInsurance { get; set; }
        public DateTime HInsuranceDate { get; set; }
        public string HInsuranceNo { get; set; }
        public string HInsuranceStatus { get; set; }
        public DateTime HJobCardEDate { get; set; }
        public string HJobCardNo { get; set; }
        public string HLinkPhone { get; set; }
        public string HMarr { get; set; }
        public double HMedicare { get; set; }
        public string HMobilePhone { get; set; }
        /// <summary>
        /// The bool flags HNoBrushFlag, HOverType, HShiftFlag, HSignStatus and HStopwagesFlag all
        /// default to false.
        /// </summary>
        public bool HNoBrushFlag { get; set; }
        public string HNowAdd { get; set; }
        public string HOldCompany { get; set; }
        public double HOtherDeduct3 { get; set; }
        public bool HOverType { get; set; }
        public string HPayType { get; set; }
        public long HPostID { get; set; }
        public string HPostalCode { get; set; }
        public string HSex { get; set; }
        public bool HShiftFlag { get; set; }
        public DateTime HSignDate { get; set; }
        public bool HSignStatus { get; set; }
        public bool HStopwagesFlag { get; set; }
        /// <summary>
        /// HWorkType holds text while HWorkTypeID holds a long key; nothing in this class keeps the
        /// two in step.
        /// </summary>
        public string HWorkType { get; set; }
        public long HWorkTypeID { get; set; }

        #endregion Model
    }
}
