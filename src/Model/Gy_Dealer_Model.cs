/*
 * Same single addition as the agent model: a long HOfficeID defaulting to zero.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Dealer_Model  经销商设置
    /// </summary>
    public class ClsGy_Dealer_Model : ClsGy_Base_Model
    {
        #region Model

        public long HOfficeID { get; set; }

        #endregion Model
    }
}
