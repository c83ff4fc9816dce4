using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_DisposeWay_Model  处理方案
    /// </summary>
    public class ClsGy_DisposeWay_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
