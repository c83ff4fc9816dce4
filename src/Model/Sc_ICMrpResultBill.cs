/*
 * Holds the planned order tagged _K3 as a header-only data class. HAuxPlanQty is a double and the
 * need, plan-begin and plan-end dates are DateTime. The sales-order link is split into a bill
 * number, an entry ID and an inter ID, and only HMaker and HMakeDate, both strings, record who
 * made the bill.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_ICMrpResultBillMain_K3  计划订单 表头
    /// </summary>
    public class ClsSc_ICMrpResultBillMain_K3
    {
        #region Model

        public double HAuxPlanQty { get; set; }
        public string HBillNo { get; set; }
        public DateTime HDate { get; set; }
        public long HDeptID { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public DateTime HNeedDate { get; set; }
        public DateTime HPlanBeginDate { get; set; }
        public DateTime HPlanEndDate { get; set; }
        public long HRunID { get; set; }
        public string HSeOrderBillNo { get; set; }
        public long HSeOrderEntryID { get; set; }
        public long HSeOrderInterID { get; set; }
        public long HUnitID { get; set; }

        #endregion Model
    }
}
