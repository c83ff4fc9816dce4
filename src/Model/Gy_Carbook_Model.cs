/*
 * Adds a DateTime HBuyDate, defaulting to DateTime.MinValue, and two text fields, HColor and
 * HModel.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Carbook_Model  车辆设置
    /// </summary>
    public class ClsGy_Carbook_Model : ClsGy_Base_Model
    {
        #region Model

        public DateTime HBuyDate { get; set; }
        public string HColor { get; set; }
        public string HModel { get; set; }

        #endregion Model
    }
}
