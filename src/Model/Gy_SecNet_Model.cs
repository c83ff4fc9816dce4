/*
 * Adds a single long HOfficeID to ClsGy_Base_Model and nothing else.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SecNet_Model  服务网点设置
    /// </summary>
    public class ClsGy_SecNet_Model : ClsGy_Base_Model
    {
        #region Model

        public long HOfficeID { get; set; }

        #endregion Model
    }
}
