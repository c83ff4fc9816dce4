/*
 * Extends ClsGy_Base_Model with one long, HOfficeID, which stays zero until set.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Agent_Model  代理商设置
    /// </summary>
    public class ClsGy_Agent_Model : ClsGy_Base_Model
    {
        #region Model

        public long HOfficeID { get; set; }

        #endregion Model
    }
}
