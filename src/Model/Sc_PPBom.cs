/*
 * Holds the production material issue bill tagged _K3 as a header class and an entry class. Most
 * properties use an F prefix, but the entry keys HInterID and HEntryID keep the H prefix. The
 * header refers to a production task through FICMOInterID and each entry to a BOM through
 * FBomInterID, and nothing enforces either link.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_PPBomMain_K3  生产投料单 表头
    /// </summary>
    public class ClsSc_PPBomMain_K3
    {
        #region Model

        public double FAuxQty { get; set; }
        public string FBillNo { get; set; }
        public long FBillerID { get; set; }
        public DateTime FCheckDate { get; set; }
        public long FCheckerID { get; set; }
        public DateTime FDate { get; set; }
        public long FICMOInterID { get; set; }
        public long FItemID { get; set; }
        public string FOrderBillNo { get; set; }
        public long FUnitID { get; set; }
        public long FWorkShop { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSc_PPBomSub_K3  生产投料单 表体
    /// </summary>
    public class ClsSc_PPBomSub_K3
    {
        #region Model

        /// <summary>
        /// The auxiliary quantities for loss, must, pick, supply, stock, BOM input and discard are
        /// independent doubles. None is derived from another, so, for example, a pick quantity
        /// above the must quantity is stored as given.
        /// </summary>
        public double FAuxQtyLoss { get; set; }
        public double FAuxQtyMust { get; set; }
        public double FAuxQtyPick { get; set; }
        public double FAuxQtySupply { get; set; }
        public double FAuxStockQty { get; set; }
        public double FBOMInPutAuxQTY { get; set; }
        /// <summary>
        /// FBackFlush, FMachinePos and FMaterielType are longs rather than bools or enums, so any
        /// integer value is accepted.
        /// </summary>
        public long FBackFlush { get; set; }
        public string FBatchNo { get; set; }
        public long FBomInterID { get; set; }
        public double FDisCardAuxQty { get; set; }
        public long FItemID { get; set; }
        public string FItemSize { get; set; }
        public string FItemSuite { get; set; }
        public long FMachinePos { get; set; }
        public long FMaterielType { get; set; }
        public string FNote { get; set; }
        public long FOPerID { get; set; }
        public long FOperSN { get; set; }
        public string FPositionNo { get; set; }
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
