/*
 * Adds HDeptID and HDeptNumber side by side, plus HEmpQty, HProcID and a barcode. The department
 * ID and number are assigned separately.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Group_Model  班组设置
    /// </summary>
    public class ClsGy_Group_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public long HDeptID { get; set; }
        public string HDeptNumber { get; set; }
        public long HEmpQty { get; set; }
        public long HProcID { get; set; }

        #endregion Model
    }
}
