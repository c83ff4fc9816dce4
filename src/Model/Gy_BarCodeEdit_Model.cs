
/*
 * Carries barcode edit input: barcode and batch, bill and source references, quantity, and
 * warehouse, stock place and process IDs. It does not derive from ClsGy_Base_Model, so only the
 * properties declared here exist.
 */
namespace Model
{
    /// <summary>
    ///ClsGy_BarCodeEdit_Model  
    /// </summary>
    public class ClsGy_BarCodeEdit_Model
    {
        #region Model

        public string HAddr { get; set; }
        public string HBarCode { get; set; }
        public string HBarCodeType { get; set; }
        public string HBatchNo { get; set; }
        public string HBillType { get; set; }
        public long HEntryID { get; set; }
        public long HGroupID { get; set; }
        /// <summary>
        /// HInterID is a string, while HEntryID and every source ID are long, so callers handle
        /// this one as text.
        /// </summary>
        public string HInterID { get; set; }
        public long HMaterID { get; set; }
        public long HOutStockPlaceID { get; set; }
        public long HProcID { get; set; }
        public double HQty { get; set; }
        public long HSCWhID { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HSourceItemID { get; set; }
        public long HStockPlaceID { get; set; }
        public long HWhID { get; set; }

        #endregion Model
    }
}
