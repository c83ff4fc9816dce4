/*
 * Barcode record that adds barcode, batch, quantity, group, supplier, unit and source-bill fields
 * to ClsGy_Base_Model. It has no behaviour of its own.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_BarCodeBill_WMS_Model  条码档案设置
    /// </summary>
    public class ClsGy_BarCodeBill_WMS_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public string HBarCodeType { get; set; }
        public string HBatchNo { get; set; }
        public long HGroupID { get; set; }
        public long HMaterID { get; set; }
        /// <summary>
        /// HQty is a double, so fractional quantities fit, and nothing here rejects zero or
        /// negative values.
        /// </summary>
        public double HQty { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HSupID { get; set; }
        public long HUnitID { get; set; }

        #endregion Model
    }
}
