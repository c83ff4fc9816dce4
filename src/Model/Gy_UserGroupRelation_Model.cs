/*
 * Adds HUserID and HGroupID to ClsGy_Base_Model, one pairing per instance, without uniqueness
 * checks.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_UserGroupRelation_Model  用户班组权限表
    /// </summary>
    public class ClsGy_UserGroupRelation_Model : ClsGy_Base_Model
    {
        #region Model

        public long HGroupID { get; set; }
        public string HUserID { get; set; }

        #endregion Model
    }
}
