using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_QCResult_Model  品质判定结果
    /// </summary>
    public class ClsGy_QCResult_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
