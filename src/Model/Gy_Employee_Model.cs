/*
 * Employee record that adds personal, contract, payroll, insurance and card fields to
 * ClsGy_Base_Model. Links to other records are long IDs, such as HDeptID, HDutyID, HPostID,
 * HDormID, HGroupID, HWorkTypeID, HCTPrjID and HBSTDeptID, that default to zero. Dates are stored
 * as strings. Money and rate values are doubles, and on/off settings are bools that start false.
 * Nothing in the class computes one field from another.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Employee_Model  职员设置
    /// </summary>
    public class ClsGy_Employee_Model : ClsGy_Base_Model
    {
        #region Model

        public string HAddress { get; set; }
        /// <summary>
        /// HAge is a long kept alongside the string HBirthDay. The class does not derive one from
        /// the other, so the two can disagree.
        /// </summary>
        public long HAge { get; set; }
        public string HArchivesNo { get; set; }
        public string HAvoird { get; set; }
        public long HBSTDeptID { get; set; }
        public string HBank { get; set; }
        public string HBankAccount { get; set; }
        /// <summary>
        /// HBasePay and HHighestPay are independent doubles, and no rule here keeps the base at or
        /// below the highest pay.
        /// </summary>
        public double HBasePay { get; set; }
        public string HBirthDay { get; set; }
        public string HBlighty { get; set; }
        public string HBlightyType { get; set; }
        public string HBloodType { get; set; }
        public long HCTPrjID { get; set; }
        public string HCheckCardEDate { get; set; }
        public string HCompLev { get; set; }
        public string HContractBDate { get; set; }
        public string HContractEDate { get; set; }
        /// <summary>
        /// HContractYear is stored separately from the string dates HContractBDate and
        /// HContractEDate and is not recalculated when they change.
        /// </summary>
        public long HContractYear { get; set; }
        public long HDeptID { get; set; }
        public string HDimissionDate { get; set; }
        public string HDimissionReason { get; set; }
        public long HDormID { get; set; }
        public double HDrydock { get; set; }
        public long HDutyID { get; set; }
        public string HEmail { get; set; }
        public double HEmpRate { get; set; }
        public string HEmpType { get; set; }
        public string HEngLev { get; set; }
        public double HExamLevPostMoney { get; set; }
        public double HExamRate { get; set; }
        public string HFax { get; set; }
        public string HGovStatus { get; set; }
        public string HGradDate { get; set; }
        public string HGradSchool { get; set; }
        public long HGroupID { get; set; }
        public string HHealthCardEDate { get; set; }
        public double HHighestPay { get; set; }
        public string HHomeAdd { get; set; }
        public string HIDCard { get; set; }
        public string HInComDate { get; set; }
        public double HInsurance { get; set; }
        public string HInsuranceDate { get; set; }
        public string HInsuranceNo { get; set; }
        /// <summary>
        /// HInsuranceStatus and the other bool flags start false, so a newly created instance
        /// reports each of them as off.
        /// </summary>
        public bool HInsuranceStatus { get; set; }
        public double HInsuranceSubsidy { get; set; }
        public string HJobCardEDate { get; set; }
        public string HJobCardNo { get; set; }
        public string HKnowLev { get; set; }
        public double HLeftMoneyRate { get; set; }
        public string HLinkPhone { get; set; }
        public string HMarr { get; set; }
        public double HMedicare { get; set; }
        public string HMobilePhone { get; set; }
        public string HNation { get; set; }
        public bool HNoBrushFlag { get; set; }
        public string HNowAdd { get; set; }
        public string HOldCompany { get; set; }
        public double HOtherDeduct3 { get; set; }
        public double HOverPayRate { get; set; }
        public bool HOverType { get; set; }
        public string HPayType { get; set; }
        public long HPostID { get; set; }
        public string HPostalCode { get; set; }
        /// <summary>
        /// HProTitleID is a string, although every other ID property in this class is long.
        /// </summary>
        public string HProTitleID { get; set; }
        public string HRelDate { get; set; }
        public string HSalaryLev { get; set; }
        public string HSex { get; set; }
        public bool HShiftFlag { get; set; }
        public string HSignDate { get; set; }
        public bool HSignStatus { get; set; }
        public string HSpec { get; set; }
        public string HStature { get; set; }
        public string HStayCardEDate { get; set; }
        public bool HStopwagesFlag { get; set; }
        /// <summary>
        /// HWorkType (text) and HWorkTypeID (long) coexist, and setting one does not update the
        /// other.
        /// </summary>
        public string HWorkType { get; set; }
        public long HWorkTypeID { get; set; }

        #endregion Model
    }
}
