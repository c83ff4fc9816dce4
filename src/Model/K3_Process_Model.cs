/*
 * Process setting model that adds only a string HBarCode to ClsGy_Base_Model.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_Process_Model  工序设置
    /// </summary>
    public class ClsK3_Process_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }

        #endregion Model
    }
}
