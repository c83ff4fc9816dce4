/*
 * Extends ClsGy_Base_Model with one HEnglishName string and no behaviour of its own.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_WorkItem_Model  工作项目
    /// </summary>
    public class ClsGy_WorkItem_Model : ClsGy_Base_Model
    {
        #region Model

        public string HEnglishName { get; set; }

        #endregion Model
    }
}
