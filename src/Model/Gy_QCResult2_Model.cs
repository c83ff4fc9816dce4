using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_QCResult2_Model  品质处理意见
    /// </summary>
    public class ClsGy_QCResult2_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
