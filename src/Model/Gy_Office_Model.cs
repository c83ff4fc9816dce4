/*
 * Extends ClsGy_Base_Model with one long HBigAreaID, which is zero when unassigned, and has no
 * behaviour.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Office_Model  办事处设置
    /// </summary>
    public class ClsGy_Office_Model : ClsGy_Base_Model
    {
        #region Model

        public long HBigAreaID { get; set; }

        #endregion Model
    }
}
