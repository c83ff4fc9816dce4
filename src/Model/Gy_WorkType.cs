
/*
 * A stand-alone row that pairs a long HWorkCenterID with a long HWorkTypeID, and both read zero
 * until set.
 */
namespace Model
{
    /// <summary>
    ///ClsGy_WorkTypeSub  产线中心关联表 表体
    /// </summary>
    public class ClsGy_WorkTypeSub
    {
        #region Model

        public long HWorkCenterID { get; set; }
        public long HWorkTypeID { get; set; }

        #endregion Model
    }
}
