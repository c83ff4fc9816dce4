using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_LineCenter_Model  产线中心设置
    /// </summary>
    public class ClsGy_LineCenter_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
