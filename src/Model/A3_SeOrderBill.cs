/*
 * Plain header and body holders for a sales order, with settable properties and no behaviour.
 * Almost every ID here, including HInterID, HEntryID, HCusID and HMaterID, is a string, while
 * HCheckerID is a long and amounts, rates and quantities are doubles.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsA3_SeOrderBillMain  销售订单 表头
    /// </summary>
    public class ClsA3_SeOrderBillMain
    {
        #region Model

        public string HAddress { get; set; }
        public string HBillNo { get; set; }
        /// <summary>
        /// The only long-typed ID in the header, so it defaults to 0 where the string IDs default
        /// to null.
        /// </summary>
        public long HCheckerID { get; set; }
        public string HCurID { get; set; }
        public string HCusID { get; set; }
        /// <summary>
        /// Left unset, it stays at DateTime's default year 1, which ClsModelSql.Literal writes as
        /// SQL null rather than a date.
        /// </summary>
        public DateTime HDate { get; set; }
        public string HDeptID { get; set; }
        public string HEmpID { get; set; }
        public double HExRate { get; set; }
        public string HFstManager { get; set; }
        public string HFstManagerNote { get; set; }
        public string HInnerBillNo { get; set; }
        public string HInterID { get; set; }
        public string HLstManager { get; set; }
        public string HLstManagerNote { get; set; }
        public string HLstRequester { get; set; }
        public string HLstRequesterNote { get; set; }
        public string HManager { get; set; }
        public string HManagerNote { get; set; }
        public string HProdMan { get; set; }
        public string HProdManNote { get; set; }
        public string HProdManSign { get; set; }
        public string HRemark { get; set; }
        public string HRequesterSign { get; set; }
        public string HSSID { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsA3_SeOrderBillSub  销售订单 表体
    /// </summary>
    public class ClsA3_SeOrderBillSub
    {
        #region Model

        public string HColor { get; set; }
        public string HEntryID { get; set; }
        public string HGuiGe { get; set; }
        /// <summary>
        /// A string like the header's HInterID, so a mapping by name through ClsModelSql quotes it
        /// as text.
        /// </summary>
        public string HInterID { get; set; }
        public string HLastCL { get; set; }
        public string HMaterID { get; set; }
        public double HMoney { get; set; }
        public double HPieceQty { get; set; }
        public double HPrice { get; set; }
        public double HQty { get; set; }
        public string HRemark { get; set; }
        public double HSumMQty { get; set; }
        public double HTaxMoney { get; set; }
        public double HTaxRate { get; set; }
        public string HUnitID { get; set; }
        public string HUnitWeight { get; set; }

        #endregion Model
    }
}
