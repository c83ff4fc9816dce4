/*
 * A data-only header class for one bill, with project, plan and people fields. It pairs long IDs
 * with string numbers for the art manager, manager, department and employee. It stores the plan
 * span as two DateTime values with no order check.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsPro_ProjectRequestBillMain  立项申请单 表头
    /// </summary>
    public class ClsPro_ProjectRequestBillMain
    {
        #region Model

        public string HAdvice { get; set; }
        public string HAnalyse { get; set; }
        /// <summary>
        /// HArtManagerID and HArtManagerNumber, like HManagerID and HManagerNumber, are separate
        /// values; nothing ties each number to its ID.
        /// </summary>
        public long HArtManagerID { get; set; }
        public string HArtManagerNumber { get; set; }
        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public string HDeptNumber { get; set; }
        public long HEmpID { get; set; }
        public string HEmpNumber { get; set; }
        public string HExplanation { get; set; }
        public long HFileQty { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HKeyAolve { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HManagerID { get; set; }
        public string HManagerNumber { get; set; }
        public long HPeriod { get; set; }
        /// <summary>
        /// HPlanBeginDate and HPlanEndDate both default to DateTime.MinValue, and nothing stops the
        /// end from being earlier than the begin.
        /// </summary>
        public DateTime HPlanBeginDate { get; set; }
        public DateTime HPlanEndDate { get; set; }
        public string HPlanResult { get; set; }
        /// <summary>
        /// A double with no sign or range check.
        /// </summary>
        public double HProjectMoney { get; set; }
        public string HProjectName { get; set; }
        public string HProjectNo { get; set; }
        public string HRemark { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsPro_ProjectRequestBillSub  立项申请单 表体
    /// </summary>
    public class ClsPro_ProjectRequestBillSub
    {
        #region Model


        #endregion Model
    }
}
