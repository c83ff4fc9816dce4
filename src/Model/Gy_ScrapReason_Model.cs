/*
 * Adds HBarCode, HProcID, and HDeptID with HDeptNumber as separate long and string fields, to
 * ClsGy_Base_Model.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ScrapReason_Model  报废原因设置
    /// </summary>
    public class ClsGy_ScrapReason_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public long HDeptID { get; set; }
        public string HDeptNumber { get; set; }
        public long HProcID { get; set; }

        #endregion Model
    }
}
