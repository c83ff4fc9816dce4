/*
 * Holds a service record header: the customer and contact served, the service type, way, status
 * and content, the customer's feedback, the time used, and the usual lifecycle name-and-date
 * pairs. The customer and the manager each appear twice, once as a long id and once as a string
 * number. The entry class declares no members.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCrm_CusServiceBillMain  服务记录单 表头
    /// </summary>
    public class ClsCrm_CusServiceBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        /// <summary>
        /// HBeginDate and HEndDate are DateTime here, unlike the string begin and end dates on the
        /// campaign header, so an unset one reads DateTime.MinValue rather than null.
        /// </summary>
        public DateTime HBeginDate { get; set; }
        public string HBillNo { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public string HConText { get; set; }
        public string HCusFeedback { get; set; }
        public long HCusID { get; set; }
        public string HCusNumber { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public DateTime HEndDate { get; set; }
        public string HExplanation { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public long HLinkManID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        /// <summary>
        /// HManager is a long id here, not a name string as on most other CRM headers, and
        /// HManagerNumber holds the string form beside it.
        /// </summary>
        public long HManager { get; set; }
        public string HManagerNumber { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public string HServiceContent { get; set; }
        public string HServiceStatus { get; set; }
        public string HServiceType { get; set; }
        public string HServiceWay { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public double HUseTime { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCrm_CusServiceBillSub  服务记录单 表体
    /// </summary>
    public class ClsCrm_CusServiceBillSub
    {
        #region Model


        #endregion Model
    }
}
