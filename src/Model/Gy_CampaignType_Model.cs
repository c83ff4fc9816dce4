using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_CampaignType_Model  活动类型
    /// </summary>
    public class ClsGy_CampaignType_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
