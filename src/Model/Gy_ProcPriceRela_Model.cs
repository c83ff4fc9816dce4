/*
 * Extends ClsGy_Base_Model with a single long HMaterID, which reads zero until assigned.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ProcPriceRela_Model  定额归集设置
    /// </summary>
    public class ClsGy_ProcPriceRela_Model : ClsGy_Base_Model
    {
        #region Model

        public long HMaterID { get; set; }

        #endregion Model
    }
}
