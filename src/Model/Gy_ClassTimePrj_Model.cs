/*
 * Extends ClsGy_Base_Model with long HDeptID and HGroupID, which start at zero and carry no
 * checks.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ClassTimePrj_Model  核算方式设置
    /// </summary>
    public class ClsGy_ClassTimePrj_Model : ClsGy_Base_Model
    {
        #region Model

        public long HDeptID { get; set; }
        public long HGroupID { get; set; }

        #endregion Model
    }
}
