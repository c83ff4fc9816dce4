/*
 * Holds one material entry as settable auto-properties layered on ClsGy_Base_Model, with no logic
 * of its own, so the code that fills or reads it decides what each value means. ID-suffixed fields
 * are long, prices, stock levels and rates are double, and text fields are string, which start as
 * null rather than empty when unset.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Material_Model  物料设置
    /// </summary>
    public class ClsGy_Material_Model : ClsGy_Base_Model
    {
        #region Model

        public long HBomID { get; set; }
        public string HColor { get; set; }
        public string HEngModel { get; set; }
        public string HEngName { get; set; }
        public long HErpclsID { get; set; }
        public double HHighStock { get; set; }
        public double HKeepDays { get; set; }
        public double HLowStock { get; set; }
        public long HMaterClsID { get; set; }
        public long HMaterTypeID { get; set; }
        public string HModel { get; set; }
        public double HOrderPrice { get; set; }
        public string HPicNo { get; set; }
        public double HPlanPrice { get; set; }
        public long HPropertyTypeID { get; set; }
        /// <summary>
        /// HQtyMin and HQtyMax, like the HLowStock, HSafeStock and HHighStock levels, are stored as
        /// given, and nothing here keeps a minimum below its maximum.
        /// </summary>
        public double HQtyMax { get; set; }
        public double HQtyMin { get; set; }
        public long HRoutingID { get; set; }
        public long HSPGroupID { get; set; }
        public long HSPID { get; set; }
        public double HSafeStock { get; set; }
        public double HSalePrice { get; set; }
        public long HSecUnitID { get; set; }
        public double HSecUnitRate { get; set; }
        public string HSubjoin { get; set; }
        public string HSubjoin2 { get; set; }
        public long HUnitGroupID { get; set; }
        public long HUnitID { get; set; }
        public string HUnitName { get; set; }
        public string HUnitNumber { get; set; }
        public string HVersion { get; set; }
        public long HWhID { get; set; }
        public double HstdPrice { get; set; }

        #endregion Model
    }
}
