/*
 * Adds HHolidayDate as a string, so dates are stored as text without parsing.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Holiday_Model  节假日设置
    /// </summary>
    public class ClsGy_Holiday_Model : ClsGy_Base_Model
    {
        #region Model

        public string HHolidayDate { get; set; }

        #endregion Model
    }
}
