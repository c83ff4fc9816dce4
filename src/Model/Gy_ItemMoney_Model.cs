/*
 * Adds HPrice and HRate as doubles; neither is multiplied or range-checked in this class.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ItemMoney_Model  费用项目设置
    /// </summary>
    public class ClsGy_ItemMoney_Model : ClsGy_Base_Model
    {
        #region Model

        public double HPrice { get; set; }
        public double HRate { get; set; }

        #endregion Model
    }
}
