/*
 * Department setting model extending ClsGy_Base_Model with a long HProcID and an HWorkShopLev
 * string; it has no behavior.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_Department_Model  部门设置
    /// </summary>
    public class ClsK3_Department_Model : ClsGy_Base_Model
    {
        #region Model

        public long HProcID { get; set; }
        public string HWorkShopLev { get; set; }

        #endregion Model
    }
}
