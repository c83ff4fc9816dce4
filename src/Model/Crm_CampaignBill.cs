/*
 * Holds a campaign bill header: its name, type, status, content, target and target area, and
 * planned against actual figures for cost, response, sales quantity and return rate. It also
 * carries the maker, checker, closer, deleter and updater name-and-date pairs. Most dates are
 * strings, and only HDate is a DateTime. The entry class declares no members, so every campaign
 * value sits on the header.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCrm_CampaignBillMain  市场活动 表头
    /// </summary>
    public class ClsCrm_CampaignBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        /// <summary>
        /// HBeginDate, HEndDate and the actual HRelBeginDate and HRelEndDate are strings, so any
        /// ordering or range check on them needs parsing first; an unset one is null.
        /// </summary>
        public string HBeginDate { get; set; }
        public string HBillNo { get; set; }
        public string HCampaignContext { get; set; }
        public string HCampaignName { get; set; }
        public string HCampaignProc { get; set; }
        public string HCampaignStatus { get; set; }
        public string HCampaignTag { get; set; }
        public string HCampaignType { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HEndDate { get; set; }
        public string HExplanation { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public string HManager { get; set; }
        public long HPeriod { get; set; }
        /// <summary>
        /// Planned and actual figures are doubles that start at 0, so a header with no figures
        /// reads as zero cost and zero response rather than as unknown.
        /// </summary>
        public double HPlanBackRate { get; set; }
        public double HPlanCost { get; set; }
        public double HPlanEarning { get; set; }
        public double HPlanResponseQty { get; set; }
        public string HPlanResult { get; set; }
        public double HPlanSellQty { get; set; }
        public string HProduct { get; set; }
        public double HRelBackRate { get; set; }
        public string HRelBeginDate { get; set; }
        public double HRelCost { get; set; }
        public string HRelEndDate { get; set; }
        public double HRelResponseQty { get; set; }
        public double HRelSellQty { get; set; }
        public string HRemark { get; set; }
        public string HSponsor { get; set; }
        /// <summary>
        /// HSponsorQty is a string, even though every other quantity on this header is a double.
        /// </summary>
        public string HSponsorQty { get; set; }
        public string HTarget { get; set; }
        public string HTargetArea { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCrm_CampaignBillSub  市场活动 表体
    /// </summary>
    public class ClsCrm_CampaignBillSub
    {
        #region Model


        #endregion Model
    }
}
