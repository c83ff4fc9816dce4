/*
 * A data-only header class holding personal details, injury details and the maker, checker and
 * close fields for one record. HDate and HInjuryDate are DateTime and default to
 * DateTime.MinValue. The other dates are strings that default to null.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsOF_WorkInjuryBillMain  工伤记录单 表头
    /// </summary>
    public class ClsOF_WorkInjuryBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public string HBookNo { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public string HConclusion { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HDiagnose { get; set; }
        public long HEmpID { get; set; }
        /// <summary>
        /// HIDCard, HSex and HNation are free strings with no format or value check here.
        /// </summary>
        public string HIDCard { get; set; }
        public DateTime HInjuryDate { get; set; }
        /// <summary>
        /// HInjuryLev, HInjuryType and HInsuranceStatus are strings, so any list of allowed values
        /// lives outside this class.
        /// </summary>
        public string HInjuryLev { get; set; }
        public string HInjuryReason { get; set; }
        public string HInjuryType { get; set; }
        public string HInsuranceStatus { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public string HNation { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public string HSex { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HWorkTypeID { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsOF_WorkInjuryBillSub  工伤记录单 表体
    /// </summary>
    public class ClsOF_WorkInjuryBillSub
    {
        #region Model


        #endregion Model
    }
}
