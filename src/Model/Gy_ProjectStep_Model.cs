/*
 * Extends ClsGy_Base_Model with one HEnglishName string that stays null until a caller assigns it.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ProjectStep_Model  项目阶段
    /// </summary>
    public class ClsGy_ProjectStep_Model : ClsGy_Base_Model
    {
        #region Model

        public string HEnglishName { get; set; }

        #endregion Model
    }
}
