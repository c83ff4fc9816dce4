/*
 * Adds an HEnglishName string, null until assigned, to the fields of ClsGy_Base_Model.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ApproveLev_Model  满意度
    /// </summary>
    public class ClsGy_ApproveLev_Model : ClsGy_Base_Model
    {
        #region Model

        public string HEnglishName { get; set; }

        #endregion Model
    }
}
