/*
 * Adds one short HYX to ClsGy_Base_Model; as a short it holds values from -32768 to 32767.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_OrderLev_Model  订单等级设置
    /// </summary>
    public class ClsGy_OrderLev_Model : ClsGy_Base_Model
    {
        #region Model

        public short HYX { get; set; }

        #endregion Model
    }
}
