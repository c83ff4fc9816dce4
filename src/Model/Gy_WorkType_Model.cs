/*
 * Adds a string HForEmp and two doubles, HDayMoney and HPayMoney, to ClsGy_Base_Model, and stores
 * them without any checks.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_WorkType_Model  工种设置
    /// </summary>
    public class ClsGy_WorkType_Model : ClsGy_Base_Model
    {
        #region Model

        public double HDayMoney { get; set; }
        public string HForEmp { get; set; }
        public double HPayMoney { get; set; }

        #endregion Model
    }
}
