/*
 * Extends ClsGy_Base_Model with HBuildingID, a long that defaults to zero.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Collect_Model  采集器设置
    /// </summary>
    public class ClsGy_Collect_Model : ClsGy_Base_Model
    {
        #region Model

        public long HBuildingID { get; set; }

        #endregion Model
    }
}
