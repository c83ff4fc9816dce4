/*
 * Adds one long HFactoryID to ClsGy_Base_Model, left at zero until assigned.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Car_Model  车辆设置
    /// </summary>
    public class ClsGy_Car_Model : ClsGy_Base_Model
    {
        #region Model

        public long HFactoryID { get; set; }

        #endregion Model
    }
}
