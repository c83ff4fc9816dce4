/*
 * Adds one long property, iSourceID, to the shared ClsGy_Base_Model base type.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsSourceValues  生产资源设置
    /// </summary>
    public class ClsSourceValues : ClsGy_Base_Model
    {
        #region Model

        public long iSourceID { get; set; }

        #endregion Model
    }
}
