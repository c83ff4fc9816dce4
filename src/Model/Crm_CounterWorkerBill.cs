/*
 * Holds a competitor record header: the company name, its product, price, policy, ability,
 * strengths and weaknesses, plus the usual maker, checker, closer, deleter and updater
 * name-and-date pairs. The header derives from ClsGy_Base_Model, imported through DBUtility, so it
 * also carries whatever that base declares. The entry class declares no members.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsCrm_CounterWorkerBillMain  竞争对手 表头
    /// </summary>
    public class ClsCrm_CounterWorkerBillMain : ClsGy_Base_Model
    {
        #region Model

        public string HAbility { get; set; }
        public string HAdvantage { get; set; }
        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public string HComName { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HExplanation { get; set; }
        public string HInferior { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public string HManager { get; set; }
        public long HPeriod { get; set; }
        public string HPolicy { get; set; }
        /// <summary>
        /// HPrice is the only numeric business value here; it is a double and reads 0 when unset.
        /// </summary>
        public double HPrice { get; set; }
        public string HProduct { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCrm_CounterWorkerBillSub  竞争对手 表体
    /// </summary>
    public class ClsCrm_CounterWorkerBillSub
    {
        #region Model


        #endregion Model
    }
}
