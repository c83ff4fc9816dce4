/*
 * Extends ClsGy_Base_Model with HCollectID, a long that defaults to zero.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Building_Model  楼号设置
    /// </summary>
    public class ClsGy_Building_Model : ClsGy_Base_Model
    {
        #region Model

        public long HCollectID { get; set; }

        #endregion Model
    }
}
