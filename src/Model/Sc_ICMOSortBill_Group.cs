
/*
 * Two small data classes for the production schedule. The header holds group, task, material,
 * source and split keys, and the entry holds only HEmpID. Neither class validates anything.
 */
namespace Model
{
    /// <summary>
    ///ClsSc_ICMOSortBill_GroupMain  生产计划排程 表头
    /// </summary>
    public class ClsSc_ICMOSortBill_GroupMain
    {
        #region Model

        public long HGroupID { get; set; }
        public string HICMOBillNo { get; set; }
        public long HICMOInterID { get; set; }
        public long HMaterID { get; set; }
        public long HSourceID { get; set; }
        public string HSplitNO { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsSc_ICMOSortBill_GroupSub  生产计划排程 表体
    /// </summary>
    public class ClsSc_ICMOSortBill_GroupSub
    {
        #region Model

        public long HEmpID { get; set; }

        #endregion Model
    }
}
