/*
 * Adds three long links, HCusID, HDeptID and HEmpID, to ClsGy_Base_Model, and each reads zero
 * until set.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Project_Model  项目工程设置
    /// </summary>
    public class ClsGy_Project_Model : ClsGy_Base_Model
    {
        #region Model

        public long HCusID { get; set; }
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }

        #endregion Model
    }
}
