/*
 * Extends ClsGy_Base_Model with one long HPropertyTypeID, which defaults to zero and has no
 * checks.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Property_Model  辅助属性设置
    /// </summary>
    public class ClsGy_Property_Model : ClsGy_Base_Model
    {
        #region Model

        public long HPropertyTypeID { get; set; }

        #endregion Model
    }
}
