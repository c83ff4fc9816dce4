
/*
 * Row linking HLineCenterID to HSourceID, with HSNo, two source text fields and an HUnionFlag bool
 * that starts false. It has no base class, so only these six properties exist.
 */
namespace Model
{
    /// <summary>
    ///ClsGy_LineCenterSub  产线中心关联表 表体
    /// </summary>
    public class ClsGy_LineCenterSub
    {
        #region Model

        public string HFstSource { get; set; }
        public string HKeySource { get; set; }
        public long HLineCenterID { get; set; }
        public long HSNo { get; set; }
        public long HSourceID { get; set; }
        public bool HUnionFlag { get; set; }

        #endregion Model
    }
}
