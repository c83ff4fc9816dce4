/*
 * Header and line records for an order bill, held as plain properties with no logic. The header
 * and each line share a long HInterID, and each line adds HEntryID.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsXs_SeOrderBillMain_K3  销售订单 表头
    /// </summary>
    public class ClsXs_SeOrderBillMain_K3
    {
        #region Model

        public string HAddress { get; set; }
        public string HBillNo { get; set; }
        public long HCurID { get; set; }
        public long HCusID { get; set; }
        public DateTime HDate { get; set; }
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }
        /// <summary>
        /// HExRate and the money fields are doubles, so sums such as 0.1 + 0.2 give
        /// 0.30000000000000004. Nothing here rounds, so rounding has to happen where values are
        /// stored or shown.
        /// </summary>
        public double HExRate { get; set; }
        public string HExplanation { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMangerID { get; set; }
        public long HSSID { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsXs_SeOrderBillSub_K3  销售订单 表体
    /// </summary>
    public class ClsXs_SeOrderBillSub_K3
    {
        #region Model

        public DateTime HDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        public double HMoney { get; set; }
        public double HPrice { get; set; }
        public double HQty { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        /// <summary>
        /// HTaxMoney, HTaxPrice and HTaxRate sit beside HMoney and HPrice, but nothing here keeps
        /// them consistent. Code that fills a line must set them together.
        /// </summary>
        public double HTaxMoney { get; set; }
        public double HTaxPrice { get; set; }
        public double HTaxRate { get; set; }
        public long HUnitID { get; set; }
        public double HlineTotal { get; set; }

        #endregion Model
    }
}
