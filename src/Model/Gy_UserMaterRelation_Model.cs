/*
 * Holds a single HUserID and HMaterID pair on ClsGy_Base_Model, and a new instance has HMaterID
 * zero.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_UserMaterRelation_Model  用户物料权限表
    /// </summary>
    public class ClsGy_UserMaterRelation_Model : ClsGy_Base_Model
    {
        #region Model

        public long HMaterID { get; set; }
        public string HUserID { get; set; }

        #endregion Model
    }
}
