/*
 * Adds HAccountID, text fields HCostObj and HCostType, and a DateTime HMakeTime that reads
 * DateTime.MinValue until set.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_CostItem_Model  成本项目设置
    /// </summary>
    public class ClsGy_CostItem_Model : ClsGy_Base_Model
    {
        #region Model

        public long HAccountID { get; set; }
        public string HCostObj { get; set; }
        public string HCostType { get; set; }
        public DateTime HMakeTime { get; set; }

        #endregion Model
    }
}
