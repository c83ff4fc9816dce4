/*
 * Adds a remark string and a DateTime HMakeTime, which holds DateTime.MinValue until assigned.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_CostAverageType_Model  成本分配类型设置
    /// </summary>
    public class ClsGy_CostAverageType_Model : ClsGy_Base_Model
    {
        #region Model

        public string HAverageRemark { get; set; }
        public DateTime HMakeTime { get; set; }

        #endregion Model
    }
}
