/*
 * Pairs a long HCusID with a long HMaterID on top of ClsGy_Base_Model; both default to zero.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_MateNumRelation_Model  客户对应物料设置
    /// </summary>
    public class ClsGy_MateNumRelation_Model : ClsGy_Base_Model
    {
        #region Model

        public long HCusID { get; set; }
        public long HMaterID { get; set; }

        #endregion Model
    }
}
