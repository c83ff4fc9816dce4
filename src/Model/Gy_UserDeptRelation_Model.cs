/*
 * Each instance links one string HUserID to one long HDeptID, with ClsGy_Base_Model as its base.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_UserDeptRelation_Model  用户部门权限表
    /// </summary>
    public class ClsGy_UserDeptRelation_Model : ClsGy_Base_Model
    {
        #region Model

        public long HDeptID { get; set; }
        public string HUserID { get; set; }

        #endregion Model
    }
}
