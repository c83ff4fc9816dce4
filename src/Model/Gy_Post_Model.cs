using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Post_Model  岗位设置
    /// </summary>
    public class ClsGy_Post_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
