/*
 * Adds a barcode, HEmpID, HEntityID and HUseFlag to ClsGy_Base_Model. The flag is a string, not a
 * bool.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Department_Model  部门设置
    /// </summary>
    public class ClsGy_Department_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public long HEmpID { get; set; }
        public long HEntityID { get; set; }
        public string HUseFlag { get; set; }

        #endregion Model
    }
}
