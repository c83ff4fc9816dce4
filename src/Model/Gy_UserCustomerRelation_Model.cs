/*
 * Pairs a string HUserID with a long HCusID on top of ClsGy_Base_Model; nothing here rejects a
 * repeated pair.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_UserCustomerRelation_Model  用户客户权限表
    /// </summary>
    public class ClsGy_UserCustomerRelation_Model : ClsGy_Base_Model
    {
        #region Model

        public long HCusID { get; set; }
        public string HUserID { get; set; }

        #endregion Model
    }
}
