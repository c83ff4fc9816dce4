/*
 * Holds the production packing bill as a header class and an entry class. The header ties a pack
 * barcode to a production task and a material. Each entry records one scanned barcode with its own
 * HBarCode_Pack, quantity, scan time, equipment, group and worker. Nothing checks that an entry's
 * pack barcode equals the header's.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_PackUnionBillMain  生产包装单 表头
    /// </summary>
    public class ClsSc_PackUnionBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBarCode_Pack { get; set; }
        public string HBillNo { get; set; }
        public int HBillStatus { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HICMOBillNo { get; set; }
        public long HICMOInterID { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public long HUnitID { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSc_PackUnionBillSub  生产包装单 表体
    /// </summary>
    public class ClsSc_PackUnionBillSub
    {
        #region Model

        /// <summary>
        /// HBarCode and HBarCode_Pack are both strings, and nothing here stops the same HBarCode
        /// from appearing in two entries.
        /// </summary>
        public string HBarCode { get; set; }
        public string HBarCode_Pack { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public long HEntryID { get; set; }
        public long HEquipID { get; set; }
        public long HGroupID { get; set; }
        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        public double HQty { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        /// <summary>
        /// HScanDate is a DateTime, so an entry whose scan time is never filled in reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime HScanDate { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceID { get; set; }
        public long HSourceInterID { get; set; }
        public long HUnitID { get; set; }
        /// <summary>
        /// HWorkerID, HEquipID and HGroupID are long references that read as 0 when unset.
        /// </summary>
        public long HWorkerID { get; set; }

        #endregion Model
    }
}
