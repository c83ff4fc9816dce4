/*
 * Extends ClsGy_Base_Model with one long HOfficeID, zero until set, and no logic.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SecCenter_Model  服务中心设置
    /// </summary>
    public class ClsGy_SecCenter_Model : ClsGy_Base_Model
    {
        #region Model

        public long HOfficeID { get; set; }

        #endregion Model
    }
}
