/*
 * Temporary header row for barcode stock in and out, extending ClsGy_Base_Model with a barcode,
 * material, warehouse and stock place keys, quantities, and source and relation bill references.
 * It is a data holder; nothing here links it to other rows or checks the quantities.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsKF_PonderationBillMain_Temp  出入库条码临时表 表头
    /// </summary>
    public class ClsKF_PonderationBillMain_Temp : ClsGy_Base_Model
    {
        #region Model

        public string HAddr { get; set; }
        public string HBarCode { get; set; }
        public string HBillType { get; set; }
        public long HGroupID { get; set; }
        public long HInterID { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public long HOutStockPlaceID { get; set; }
        public double HPieceQty { get; set; }
        public long HProcID { get; set; }
        public double HQty { get; set; }
        /// <summary>
        /// HQtyMust is a long while HQty and HPieceQty are double, so a fractional must-quantity
        /// cannot be held.
        /// </summary>
        public long HQtyMust { get; set; }
        public string HRelationBillNo { get; set; }
        public long HRelationEntryID { get; set; }
        public long HRelationInterID { get; set; }
        public long HSCWHID { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HStockPlaceID { get; set; }
        public long HWhID { get; set; }

        #endregion Model
    }
}
