/*
 * Adds HQty as a long, so only whole numbers can be stored.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Dorm_Model  宿舍设置
    /// </summary>
    public class ClsGy_Dorm_Model : ClsGy_Base_Model
    {
        #region Model

        public long HQty { get; set; }

        #endregion Model
    }
}
