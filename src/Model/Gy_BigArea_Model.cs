/*
 * Adds one long HAreaID to ClsGy_Base_Model, which holds zero by default.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_BigArea_Model  大区设置
    /// </summary>
    public class ClsGy_BigArea_Model : ClsGy_Base_Model
    {
        #region Model

        public long HAreaID { get; set; }

        #endregion Model
    }
}
