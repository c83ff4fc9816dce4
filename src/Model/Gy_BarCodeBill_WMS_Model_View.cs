/*
 * Extends the same barcode fields with display text. Group, material, supplier and unit IDs each
 * sit beside a name, and material also has a model and number, all held as plain strings. Nothing
 * in the class fills or checks these texts against the IDs.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_BarCodeBill_WMS_Model_View  条码档案设置
    /// </summary>
    public class ClsGy_BarCodeBill_WMS_Model_View : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public string HBarCodeType { get; set; }
        public string HBatchNo { get; set; }
        public long HGroupID { get; set; }
        /// <summary>
        /// HGroupName, like the other name fields, is assigned separately from its ID, so the two
        /// can differ if a caller sets only one.
        /// </summary>
        public string HGroupName { get; set; }
        public long HMaterID { get; set; }
        public string HMaterModel { get; set; }
        public string HMaterName { get; set; }
        public string HMaterNumber { get; set; }
        public double HQty { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HSupID { get; set; }
        public string HSupName { get; set; }
        public long HUnitID { get; set; }
        public string HUnitName { get; set; }

        #endregion Model
    }
}
