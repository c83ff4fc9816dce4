/*
 * Holds the production material change bill tagged _K3 as a header class and an entry class. The
 * header mixes F-prefixed fields with two H-prefixed ones. Its FCheckDate is a DateTime while
 * HCheckDate is a string, so the two check dates are stored separately and can disagree. Each
 * entry repeats the issue-bill entry fields and adds references to an issue-bill row through
 * FPPBomBillNo, FPPBomInterID and FPPBomEntryID, and to a product.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_PPBomChangeMain_K3  生产投料变更单 表头
    /// </summary>
    public class ClsSc_PPBomChangeMain_K3
    {
        #region Model

        public string FBillNo { get; set; }
        public long FBillerID { get; set; }
        public DateTime FCheckDate { get; set; }
        public long FCheckerID { get; set; }
        public DateTime FDate { get; set; }
        public string HBillType { get; set; }
        public string HCheckDate { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSc_PPBomChangeSub_K3  生产投料变更单 表体
    /// </summary>
    public class ClsSc_PPBomChangeSub_K3
    {
        #region Model

        public double FAuxQty { get; set; }
        public double FAuxQtyLoss { get; set; }
        public double FAuxQtyMust { get; set; }
        public double FAuxQtyPick { get; set; }
        public double FAuxQtySupply { get; set; }
        public double FAuxStockQty { get; set; }
        public double FBOMInPutAuxQTY { get; set; }
        public long FBackFlush { get; set; }
        public string FBatchNo { get; set; }
        public long FBomInterID { get; set; }
        /// <summary>
        /// FChangeFlag is a free string, and no set of allowed values is defined here.
        /// </summary>
        public string FChangeFlag { get; set; }
        public double FDisCardAuxQty { get; set; }
        /// <summary>
        /// FICMOInterBN is a string and FICMOInterID is a long, and each is set independently of
        /// the other.
        /// </summary>
        public string FICMOInterBN { get; set; }
        public long FICMOInterID { get; set; }
        public long FItemID { get; set; }
        public string FItemSize { get; set; }
        public string FItemSuite { get; set; }
        public long FMachinePos { get; set; }
        public long FMaterielType { get; set; }
        public long FOPerID { get; set; }
        public long FOperSN { get; set; }
        public string FPPBomBillNo { get; set; }
        public long FPPBomEntryID { get; set; }
        public long FPPBomInterID { get; set; }
        public string FPositionNo { get; set; }
        public long FProductItemID { get; set; }
        public long FProductUnitID { get; set; }
        public double FQtyScrap { get; set; }
        public long FSPID { get; set; }
        public double FScrap { get; set; }
        public DateTime FSendItemDate { get; set; }
        public long FStockID { get; set; }
        public long FUnitID { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }

        #endregion Model
    }
}
