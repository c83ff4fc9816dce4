/*
 * Adds only a DateTime HMakeTime, defaulting to DateTime.MinValue, to ClsGy_Base_Model.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_CostCenter_Model  成本中心设置
    /// </summary>
    public class ClsGy_CostCenter_Model : ClsGy_Base_Model
    {
        #region Model

        public DateTime HMakeTime { get; set; }

        #endregion Model
    }
}
