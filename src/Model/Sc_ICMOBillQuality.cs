/*
 * Holds one data row for the production quality status table, built only from auto-properties with
 * no logic. It carries bill number, entry ID and inter ID triples for the relation, source and
 * report links, plus two long reason IDs. HMakeDate is a DateTime, while HMaker is a string.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_ICMOBillQualityStatus_Tmp  生产质量状态临时表
    /// </summary>
    public class ClsSc_ICMOBillQualityStatus_Tmp
    {
        #region Model

        public string HAddr { get; set; }
        public long HBadReasonID { get; set; }
        public string HBarCode { get; set; }
        public string HBillType { get; set; }
        public long HInterID { get; set; }
        public DateTime HMakeDate { get; set; }
        public string HMaker { get; set; }
        public string HRelationBillNo { get; set; }
        public long HRelationEntryID { get; set; }
        public long HRelationInterID { get; set; }
        public long HReportEntryID { get; set; }
        public long HReportType { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceID { get; set; }
        public long HSourceInterID { get; set; }
        public string HSplitNO { get; set; }
        public long HWasterReasonID { get; set; }

        #endregion Model
    }
}
