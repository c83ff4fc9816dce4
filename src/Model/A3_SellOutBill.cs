/*
 * Plain header and body holders for a shipment bill with no behaviour. Both carry HInterID as a
 * string, department, employee, supplier, material, unit and warehouse IDs are strings too, and
 * only HCheckerID is a long.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsA3_SellOutBillMain  发货单 表头
    /// </summary>
    public class ClsA3_SellOutBillMain
    {
        #region Model

        public string HAccManager { get; set; }
        public string HAccManagerNote { get; set; }
        public string HBillNo { get; set; }
        public long HCheckerID { get; set; }
        /// <summary>
        /// Defaults to year 1 when unset; ClsModelSql.Literal writes any year before 1753 as SQL
        /// null.
        /// </summary>
        public DateTime HDate { get; set; }
        public string HDeptID { get; set; }
        public string HEmpID { get; set; }
        public string HInnerBillNo { get; set; }
        public string HInterID { get; set; }
        public string HLstManager { get; set; }
        public string HLstManagerNote { get; set; }
        public string HRemark { get; set; }
        public string HSupID { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsA3_SellOutBillSub  发货单 表体
    /// </summary>
    public class ClsA3_SellOutBillSub
    {
        #region Model

        public string HEntryID { get; set; }
        public string HInterID { get; set; }
        public string HMaterID { get; set; }
        public double HMoney { get; set; }
        public double HPrice { get; set; }
        public double HQty { get; set; }
        public double HQtyMust { get; set; }
        public string HRemark { get; set; }
        public string HUnitID { get; set; }
        /// <summary>
        /// A string, unlike the long HWHID of the receiving-notice body.
        /// </summary>
        public string HWHID { get; set; }

        #endregion Model
    }
}
