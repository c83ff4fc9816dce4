/*
 * Extends ClsGy_Base_Model with one long HSNo and contains no logic.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ProcComm_Model  委外工序设置
    /// </summary>
    public class ClsGy_ProcComm_Model : ClsGy_Base_Model
    {
        #region Model

        public long HSNo { get; set; }

        #endregion Model
    }
}
