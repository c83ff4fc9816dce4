/*
 * Carries ClsGy_Base_Model fields plus an HEnglishName string that starts null.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_AreaSet_Model  地区设置
    /// </summary>
    public class ClsGy_AreaSet_Model : ClsGy_Base_Model
    {
        #region Model

        public string HEnglishName { get; set; }

        #endregion Model
    }
}
