namespace  DAL
{
   /// <summary>
   /// Plain field holder for one material line of a pick list against a production plan. Quantities
   /// are float, so they carry only single precision.
   /// </summary>
   public class Cls_ICTLDetail
    {

        public string MainWLDM;//生产计划单主物料代码
        public string MainWLMC;//生产计划单主物料名称
        public string MainGGXH;//生产计划单主物料规格型号

        public string TLDH;//领料单号码
        public float FAuxQty;//生产计划的生产数量
        public float FqtyPick;//已领数量
        public string SCRWDH;//生产计划单的生产任务单号
        public string RQ;//领料单日期
        public string WLDM;//物料代码
        public string WLMC;//物料名称
        public string GGXH;//物料规格型号
        public string JLDW;//物料单位
        public float YFSL;//应发数量
        public float JHTLS;//计划替代数量
        public float LLS;//超领数量
        public float WFS;//未发数量
        public float BLS;//补料数量
        public float StockAmount;//物料库存数量
        public float OrderAmount;//物料订单数量
        public float DWYL;//单位用量

    


    }

   }
