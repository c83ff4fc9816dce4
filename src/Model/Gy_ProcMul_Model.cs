/*
 * Adds a long HDeptID and a string HProcType_N to ClsGy_Base_Model, without any validation.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ProcMul_Model  工段设置
    /// </summary>
    public class ClsGy_ProcMul_Model : ClsGy_Base_Model
    {
        #region Model

        public long HDeptID { get; set; }
        public string HProcType_N { get; set; }

        #endregion Model
    }
}
