/*
 * Work center setting model that adds only a string HBarCode to ClsGy_Base_Model.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_WorkCenter_Model  K3工作中心设置
    /// </summary>
    public class ClsK3_WorkCenter_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }

        #endregion Model
    }
}
