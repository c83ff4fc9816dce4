/*
 * Extends ClsGy_Base_Model with one HUserID string and one long HWHID, which are stored unchecked.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_UserStockRelation_Model  用户仓库权限表
    /// </summary>
    public class ClsGy_UserStockRelation_Model : ClsGy_Base_Model
    {
        #region Model

        public string HUserID { get; set; }
        public long HWHID { get; set; }

        #endregion Model
    }
}
