/*
 * Adds HDeptID and HGroupID, both long and zero by default. ClsGy_ClassTimePrj_Model carries the
 * same pair.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ClassTimePrjGroup_Model  核算方式组设置
    /// </summary>
    public class ClsGy_ClassTimePrjGroup_Model : ClsGy_Base_Model
    {
        #region Model

        public long HDeptID { get; set; }
        public long HGroupID { get; set; }

        #endregion Model
    }
}
