using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsA3_Currency_Model  币别设置
    /// </summary>
    public class ClsA3_Currency_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
