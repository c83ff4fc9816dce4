/*
 * Extends ClsGy_Base_Model with one HMakeTime string, null until set, and no logic.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_WorkTool_Model  加工治夹具设置
    /// </summary>
    public class ClsGy_WorkTool_Model : ClsGy_Base_Model
    {
        #region Model

        public string HMakeTime { get; set; }

        #endregion Model
    }
}
