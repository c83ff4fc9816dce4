/*
 * Adds HInterID, HMaterID and a double HQty to ClsGy_Base_Model, with no checks on sign or range.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_NetWeight_Model  净重设置
    /// </summary>
    public class ClsGy_NetWeight_Model : ClsGy_Base_Model
    {
        #region Model

        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        public double HQty { get; set; }

        #endregion Model
    }
}
