/*
 * Models a header-and-rows record as two independent property bags: ClsGy_RoutingBillMain for the
 * header and ClsGy_RoutingBillSub for each row. Both carry HInterID, and rows add HEntryID and
 * HProcNo. Neither class derives from another or contains logic. Rows also hold source-bill fields
 * (HSourceBillNo, HSourceBillType, HSourceInterID, HSourceEntryID) and the totals HRelationQty and
 * HRelationMoney, stored exactly as assigned.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsGy_RoutingBillMain  工艺路线 表头
    /// </summary>
    public class ClsGy_RoutingBillMain
    {
        #region Model

        public double HAddSourceRate { get; set; }
        /// <summary>
        /// The back, check, close, delete, make and update dates are strings, while HDate and
        /// HUseDate are DateTime and default to DateTime.MinValue when unset.
        /// </summary>
        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public DateTime HDate { get; set; }
        public double HDelSourceRate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HInterID { get; set; }
        /// <summary>
        /// HMainCenterID, HMainProcID, HMainPrice, HMainTimeUnit, HMainUnitTime and HMainWorkQty
        /// sit on the header beside per-row fields of similar names in ClsGy_RoutingBillSub, and
        /// nothing here copies one to the other.
        /// </summary>
        public long HMainCenterID { get; set; }
        public long HMainGroupID { get; set; }
        public double HMainPrice { get; set; }
        public long HMainProcID { get; set; }
        public string HMainTimeUnit { get; set; }
        /// <summary>
        /// HMainUnitTime is a long here whereas the row's HUnitTime is an int, so assigning header
        /// to row needs an explicit narrowing cast.
        /// </summary>
        public long HMainUnitTime { get; set; }
        public double HMainWorkQty { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public string HMaterNumber { get; set; }
        public long HMaterTypeID { get; set; }
        public string HName { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public long HRoutingGroupID { get; set; }
        /// <summary>
        /// HStandard and HUseFlag are bools and read false on a new instance.
        /// </summary>
        public bool HStandard { get; set; }
        public double HStdSourceQty { get; set; }
        public long HUnitID { get; set; }
        public string HUnitNumber { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public DateTime HUseDate { get; set; }
        public bool HUseFlag { get; set; }
        public string HUseMan { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsGy_RoutingBillSub  工艺路线 表体
    /// </summary>
    public class ClsGy_RoutingBillSub
    {
        #region Model

        public bool HAutoTrunFlag { get; set; }
        public double HBadPrice { get; set; }
        public double HBeginDayQty { get; set; }
        public double HBeginFixQty { get; set; }
        /// <summary>
        /// Several row fields have an _S twin (HCenterID_S, HProcID_S, HSubStdEmpQty_S,
        /// HWorkQty_S), and the class treats each pair as unrelated values.
        /// </summary>
        public long HCenterID { get; set; }
        public long HCenterID_S { get; set; }
        public double HChangeMould { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public long HEntryID { get; set; }
        public double HFixPrice { get; set; }
        public double HFixWorkDays { get; set; }
        public double HICMOReadyTimes { get; set; }
        public long HInterID { get; set; }
        public string HMouldNo { get; set; }
        public double HMoveTime { get; set; }
        public double HMyFixWorkDays { get; set; }
        public double HMyWorkDays { get; set; }
        public string HPack { get; set; }
        public string HPackStd { get; set; }
        public long HProcID { get; set; }
        public long HProcID_S { get; set; }
        /// <summary>
        /// HProcNo is an int, so it defaults to zero and cannot exceed 2147483647.
        /// </summary>
        public int HProcNo { get; set; }
        public double HProcPrice { get; set; }
        public string HProcType { get; set; }
        public string HPutArea { get; set; }
        public double HQueueTime { get; set; }
        public double HReadyTime { get; set; }
        public double HReadyTimes { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public bool HStdFlag { get; set; }
        public double HSubCanUseSourceQty { get; set; }
        public double HSubStdEmpQty { get; set; }
        public double HSubStdEmpQty_S { get; set; }
        public string HTimeUnit { get; set; }
        public double HTrunWorkDays { get; set; }
        public int HUnitTime { get; set; }
        public double HWasterPrice { get; set; }
        public double HWorkQty { get; set; }
        public double HWorkQty_S { get; set; }

        #endregion Model
    }
}
