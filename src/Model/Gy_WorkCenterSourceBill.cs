
/*
 * A stand-alone row, not derived from ClsGy_Base_Model, that holds HCenterID, HSourceID and a long
 * HSNo, plus an HUnionFlag bool that starts false, with no logic.
 */
namespace Model
{
    /// <summary>
    ///ClsGy_WorkCenterSourceBillSub  工作中心下属资源 表体
    /// </summary>
    public class ClsGy_WorkCenterSourceBillSub
    {
        #region Model

        public long HCenterID { get; set; }
        public long HSNo { get; set; }
        public long HSourceID { get; set; }
        public bool HUnionFlag { get; set; }

        #endregion Model
    }
}
