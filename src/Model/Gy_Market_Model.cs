/*
 * Adds a single long HOfficeID to ClsGy_Base_Model, zero until assigned.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Market_Model  商城专柜设置
    /// </summary>
    public class ClsGy_Market_Model : ClsGy_Base_Model
    {
        #region Model

        public long HOfficeID { get; set; }

        #endregion Model
    }
}
