/*
 * Holds a process transfer bill as a header class and an entry class; the header summary speaks of
 * a production-line centre relation and the entry summary of a work-in-process transfer. The
 * header names two processes through HOutProcID and HInProcID. Each entry moves a quantity of one
 * material from an out side to an in side, and each side carries its own centre, employee, source
 * and process-plan references. There is no logic, so the two sides are never compared or balanced
 * here.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_ProcProdMoveBillMain  产线中心关联表 表头
    /// </summary>
    public class ClsSc_ProcProdMoveBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public int HBillStatus { get; set; }
        public string HBillSubType { get; set; }
        public string HBillType { get; set; }
        public string HCheckDate { get; set; }
        public long HCheckFlowID { get; set; }
        public long HCheckItemNextID { get; set; }
        public long HCheckItemNowID { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        /// <summary>
        /// HInProcID and HOutProcID are separate longs; equal values are not rejected, and an unset
        /// one reads as 0.
        /// </summary>
        public long HInProcID { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HOutProcID { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSc_ProcProdMoveBillSub  在制品转移单 表体
    /// </summary>
    public class ClsSc_ProcProdMoveBillSub
    {
        #region Model

        public string HBatchNo { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public string HICMOBillNo { get; set; }
        public long HICMOInterID { get; set; }
        /// <summary>
        /// Each In field here has an Out counterpart for centre, employee, source, and plan bill
        /// number, inter ID and entry ID. Every pair is made of plain properties that are assigned
        /// one by one.
        /// </summary>
        public long HInCenterID { get; set; }
        public long HInEmpID { get; set; }
        public string HInProcPlanBillNo { get; set; }
        public long HInProcPlanEntryID { get; set; }
        public long HInProcPlanInterID { get; set; }
        public long HInSourceID { get; set; }
        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        /// <summary>
        /// HMoveType is a free string, and this class defines no set of allowed values for it.
        /// </summary>
        public string HMoveType { get; set; }
        public long HOutCenterID { get; set; }
        public long HOutEmpID { get; set; }
        public string HOutProcPlanBillNo { get; set; }
        public long HOutProcPlanEntryID { get; set; }
        public long HOutProcPlanInterID { get; set; }
        public long HOutSourceID { get; set; }
        /// <summary>
        /// HQty, HRelationQty and HRelationMoney are independent doubles, and none of them is
        /// derived from another.
        /// </summary>
        public double HQty { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSeOrderBillNo { get; set; }
        public long HSeOrderEntryID { get; set; }
        public long HSeOrderInterID { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HUnitID { get; set; }

        #endregion Model
    }
}
