/*
 * Adds a long HUserGroupID to ClsGy_Base_Model; it defaults to zero.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Duty_Model  职务设置
    /// </summary>
    public class ClsGy_Duty_Model : ClsGy_Base_Model
    {
        #region Model

        public long HUserGroupID { get; set; }

        #endregion Model
    }
}
