/*
 * Adds HMakeTime as a DateTime, which holds DateTime.MinValue rather than null until assigned.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_BusinessUnit_Model  事业部设置
    /// </summary>
    public class ClsGy_BusinessUnit_Model : ClsGy_Base_Model
    {
        #region Model

        public DateTime HMakeTime { get; set; }

        #endregion Model
    }
}
