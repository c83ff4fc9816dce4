-- 其他模块（销售、客户、办公、工资、成本、工艺……）单据所调用的视图与存储过程
-- 审核流规则：会签表的各审核项目按固定次序排列（每项为一列：审核人、日期、意见），
-- HStatus 为当前待审的项目序号（全部审完为项目数 + 1），HNowChecker 为当前待审项目，HNextChecker 为其后一项；
-- “下一审核人”过程返回 99 与当前待审项目，单据不存在时返回 0 与出错说明

-- ===== 视图 =====

-- 单据的条码明细（按单据类型列出扫描的条码）
create view h_v_Kf_StockBarCodeList
as
select HItemID, HInterID, HEntryID, HBillType, HBarCode, HBarCodeType, HMaterID, HProcID, HWhID, HSCWhID,
    HStockPlaceID, HOutStockPlaceID, HGroupID, HQty, HBatchNo, HAddr, HMaker, HMakeDate,
    HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo, HSourceItemID
from Kf_ICStockBillSub_WMS
GO

-- 销售机会表头（联系记录按源单取客户等信息）
create view h_v_Crm_SellChanceBillMain
as
select * from Crm_SellChanceBillMain
GO

-- ===== 审核流（会签表） =====

-- 发货评审：财务经理（HAccManager）→ 总经理（HLstManager）
create procedure h_p_GetNextChecker_SellOut
    @HBillNo varchar(255)
as
begin
    declare @HStatus int, @HNow varchar(50)
    if not exists (select 1 from A3_SellOutBill_CheckExtend where HBillNo = @HBillNo and isnull(HBacker, '') = '')
    begin
        select 0 as HResult, '发货评审单不存在！' as HMessage
        return
    end
    set @HStatus = 3
    set @HNow = ''
    if exists (select 1 from A3_SellOutBill_CheckExtend where HBillNo = @HBillNo and isnull(HBacker, '') = '' and isnull(HLstManager, '') = '')
    begin
        set @HStatus = 2
        set @HNow = 'HLstManager'
    end
    if exists (select 1 from A3_SellOutBill_CheckExtend where HBillNo = @HBillNo and isnull(HBacker, '') = '' and isnull(HAccManager, '') = '')
    begin
        set @HStatus = 1
        set @HNow = 'HAccManager'
    end
    update A3_SellOutBill_CheckExtend set HStatus = @HStatus where HBillNo = @HBillNo and isnull(HBacker, '') = ''
    select 99 as HResult, @HNow as HNowChecker
end
GO

-- 发货评审审核：按审核项目写入审核人、日期、意见
create procedure h_p_A3_SellOutBillExtend_Check
    @HBillNo varchar(255),
    @HDate datetime,
    @HCheckItem varchar(50),
    @HNote varchar(1000),
    @HOperator varchar(255)
as
begin
    if @HCheckItem = 'HAccManager'
        update A3_SellOutBill_CheckExtend set HAccManager = @HOperator, HAccManagerDate = @HDate, HAccManagerNote = @HNote
        where HBillNo = @HBillNo and isnull(HBacker, '') = ''
    else if @HCheckItem = 'HLstManager'
        update A3_SellOutBill_CheckExtend set HLstManager = @HOperator, HLstManagerDate = @HDate, HLstManagerNote = @HNote
        where HBillNo = @HBillNo and isnull(HBacker, '') = ''
    else
    begin
        select '审核项目不存在！' as HMessage
        return
    end
    select '审核成功！' as HMessage
end
GO

-- 需求评审：经理（HManager）→ 财务经理（HAccManager）→ 生产（HProdMan）→ 总经理（HLstManager）
create procedure h_p_GetNextChecker_SeSample
    @HBillNo varchar(255)
as
begin
    declare @HStatus int, @HNow varchar(50), @HNext varchar(50)
    if not exists (select 1 from Xs_SeSampleBill_Extend where HBillNo = @HBillNo and isnull(HBacker, '') = '')
    begin
        select 0 as HResult, '需求评审单不存在！' as HMessage
        return
    end
    set @HStatus = 5
    set @HNow = ''
    set @HNext = ''
    if exists (select 1 from Xs_SeSampleBill_Extend where HBillNo = @HBillNo and isnull(HBacker, '') = '' and isnull(HLstManager, '') = '')
    begin
        set @HStatus = 4
        set @HNext = @HNow
        set @HNow = 'HLstManager'
    end
    if exists (select 1 from Xs_SeSampleBill_Extend where HBillNo = @HBillNo and isnull(HBacker, '') = '' and isnull(HProdMan, '') = '')
    begin
        set @HStatus = 3
        set @HNext = @HNow
        set @HNow = 'HProdMan'
    end
    if exists (select 1 from Xs_SeSampleBill_Extend where HBillNo = @HBillNo and isnull(HBacker, '') = '' and isnull(HAccManager, '') = '')
    begin
        set @HStatus = 2
        set @HNext = @HNow
        set @HNow = 'HAccManager'
    end
    if exists (select 1 from Xs_SeSampleBill_Extend where HBillNo = @HBillNo and isnull(HBacker, '') = '' and isnull(HManager, '') = '')
    begin
        set @HStatus = 1
        set @HNext = @HNow
        set @HNow = 'HManager'
    end
    update Xs_SeSampleBill_Extend set HStatus = @HStatus, HNowChecker = @HNow, HNextChecker = @HNext
    where HBillNo = @HBillNo and isnull(HBacker, '') = ''
    select 99 as HResult, @HNow as HNowChecker, @HNext as HNextChecker
end
GO

-- 需求评审审核：按审核项目写入审核人、日期、意见；财务经理审核时写入收款金额
create procedure h_p_Xs_SeSampleBill_Extend_Check
    @HBillNo varchar(255),
    @HMoney decimal(18,6),
    @HCheckItem varchar(50),
    @HNote varchar(1000),
    @HOperator varchar(255)
as
begin
    if @HCheckItem = 'HManager'
        update Xs_SeSampleBill_Extend set HManager = @HOperator, HManagerDate = getdate(), HManagerNote = @HNote
        where HBillNo = @HBillNo and isnull(HBacker, '') = ''
    else if @HCheckItem = 'HAccManager'
        update Xs_SeSampleBill_Extend set HAccManager = @HOperator, HAccManagerDate = getdate(), HAccManagerNote = @HNote, HReceiveMoney = @HMoney
        where HBillNo = @HBillNo and isnull(HBacker, '') = ''
    else if @HCheckItem = 'HProdMan'
        update Xs_SeSampleBill_Extend set HProdMan = @HOperator, HProdManDate = getdate(), HProdManNote = @HNote
        where HBillNo = @HBillNo and isnull(HBacker, '') = ''
    else if @HCheckItem = 'HLstManager'
        update Xs_SeSampleBill_Extend set HLstManager = @HOperator, HLstManagerDate = getdate(), HLstManagerNote = @HNote
        where HBillNo = @HBillNo and isnull(HBacker, '') = ''
    else
    begin
        select '审核项目不存在！' as HMessage
        return
    end
    select '审核成功！' as HMessage
end
GO

-- 销售订单评审：资料（1）→ 超率（2）→ 产能（3）→ 成本（4）→ 账龄（5），序号即 CheckBill 的 sStatus
create procedure h_p_GetNextChecker_Order
    @HInterID int
as
begin
    declare @HStatus int, @HNow varchar(50), @HNext varchar(50)
    if not exists (select 1 from K3_SeOrderBill_CheckExtend where HInterID = @HInterID and isnull(HBacker, '') = '')
    begin
        select 0 as HResult, '销售订单评审不存在！' as HMessage
        return
    end
    set @HStatus = 6
    set @HNow = ''
    set @HNext = ''
    if exists (select 1 from K3_SeOrderBill_CheckExtend where HInterID = @HInterID and isnull(HBacker, '') = '' and isnull(HAccAgeChecker, '') = '')
    begin
        set @HStatus = 5
        set @HNext = @HNow
        set @HNow = 'HAccAgeChecker'
    end
    if exists (select 1 from K3_SeOrderBill_CheckExtend where HInterID = @HInterID and isnull(HBacker, '') = '' and isnull(HCostChecker, '') = '')
    begin
        set @HStatus = 4
        set @HNext = @HNow
        set @HNow = 'HCostChecker'
    end
    if exists (select 1 from K3_SeOrderBill_CheckExtend where HInterID = @HInterID and isnull(HBacker, '') = '' and isnull(HProdAbilityChecker, '') = '')
    begin
        set @HStatus = 3
        set @HNext = @HNow
        set @HNow = 'HProdAbilityChecker'
    end
    if exists (select 1 from K3_SeOrderBill_CheckExtend where HInterID = @HInterID and isnull(HBacker, '') = '' and isnull(HOverRateChecker, '') = '')
    begin
        set @HStatus = 2
        set @HNext = @HNow
        set @HNow = 'HOverRateChecker'
    end
    if exists (select 1 from K3_SeOrderBill_CheckExtend where HInterID = @HInterID and isnull(HBacker, '') = '' and isnull(HDataChecker, '') = '')
    begin
        set @HStatus = 1
        set @HNext = @HNow
        set @HNow = 'HDataChecker'
    end
    update K3_SeOrderBill_CheckExtend set HStatus = @HStatus, HNowChecker = @HNow, HNextChecker = @HNext
    where HInterID = @HInterID and isnull(HBacker, '') = ''
    select 99 as HResult, @HNow as HNowChecker, @HNext as HNextChecker
end
GO

-- ===== 客户、销售机会 =====

-- 客户档案：分录按源单（销售订单分录）写入关联数量、金额
create procedure h_p_Xs_UpDateSeOrderRelation_Add
    @HInterID int
as
begin
    update Crm_CustomerFileSub
    set HRelationQty = isnull((select sum(e.FQty) from SEOrderEntry e where e.FInterID = Crm_CustomerFileSub.HSourceInterID and e.FEntryID = Crm_CustomerFileSub.HSourceEntryID), 0),
        HRelationMoney = isnull((select sum(e.FAllAmount) from SEOrderEntry e where e.FInterID = Crm_CustomerFileSub.HSourceInterID and e.FEntryID = Crm_CustomerFileSub.HSourceEntryID), 0)
    where HInterID = @HInterID and HSourceInterID <> 0
end
GO

-- 客户档案：清除分录的关联数量、金额
create procedure h_p_Xs_UpDateSeOrderRelation_Del
    @HInterID int
as
begin
    update Crm_CustomerFileSub set HRelationQty = 0, HRelationMoney = 0 where HInterID = @HInterID
end
GO

-- 由销售机会生成销售机会变更单（单据类型 4011）；成功返回 9
create procedure h_p_Crm_SellChanceChangeBill_Add
    @HSellChanceInterID varchar(50),
    @HInterID int,
    @HBillNo varchar(255),
    @HMaker varchar(255)
as
begin
    if not exists (select 1 from Crm_SellChanceBillMain where HInterID = @HSellChanceInterID)
    begin
        select 0 as HResult, '销售机会不存在！' as HMessage
        return
    end
    insert into Crm_SellChanceChangeBillMain (HBillType, HInterID, HBillNo, HDate, HYear, HPeriod, HMaker, HMakeDate,
        HChanceName, HCusID, HCusName, HSellStatus, HChangeNote, HInnerBillNo, HRemark, HSourceInterID, HSourceEntryID)
    select '4011', @HInterID, @HBillNo, convert(varchar(10), getdate(), 120), year(getdate()), month(getdate()), @HMaker, getdate(),
        HChanceName, HCusID, HCusName, HSellStatus, '', '', '', HInterID, 0
    from Crm_SellChanceBillMain where HInterID = @HSellChanceInterID
    select 9 as HResult, '' as HMessage
end
GO

-- 销售机会变更审核：变更单及其源销售机会的销售状态改为给定状态
create procedure h_p_Crm_SellChanceChangeBill_UPDATE
    @HInterID int,
    @HStatus varchar(255)
as
begin
    update Crm_SellChanceChangeBillMain set HSellStatus = @HStatus where HInterID = @HInterID
    update Crm_SellChanceBillMain set HSellStatus = @HStatus
    where HInterID = (select HSourceInterID from Crm_SellChanceChangeBillMain where HInterID = @HInterID)
end
GO

-- ===== 办公 =====

-- 个人消息：收件人查看后标记已读
create procedure h_p_OA_EmpMessageBill_Read
    @HInterID int,
    @HUser varchar(255)
as
begin
    update OA_EmpMessageBillMain set HReadFlag = 1, HReadDate = getdate()
    where HInterID = @HInterID and HReceiveMan = @HUser and HReadFlag = 0
end
GO

-- 工作联络：分录中发给当前用户的一行标记已读（HSendStatus = 1，HDate 为阅读时间）
create procedure h_p_OA_WorkLinkBill_Read
    @HInterID int,
    @HUser varchar(255)
as
begin
    update OA_WorkLinkBillSub set HSendStatus = 1, HDate = getdate()
    where HInterID = @HInterID and HSendMan = @HUser and HSendStatus = 0
end
GO

-- 文件变更申请审核后删除原公司文件
create procedure h_p_OA_FileBill_Del
    @HInterID int
as
begin
    delete from OA_ComFileBillSub where HInterID = @HInterID
    delete from OA_ComFileBillMain where HInterID = @HInterID
end
GO

-- ===== 工资、工艺、成本 =====

-- 异常工时派工单完工后进入审核：待审的审核项目为第一项
create procedure h_p_Pay_GetErrWorkTimesSendBillCheckFlow
    @HInterID int
as
begin
    update Pay_ErrWorkTimesSendBillMain set HCheckItemNowID = 0, HCheckItemNextID = 1
    where HInterID = @HInterID and isnull(HChecker, '') = ''
end
GO

-- 工价申请单审核后更新工序工价：同物料、工序、生产资源的现行工价改为申请的价格，没有的新增
create procedure h_p_Gy_ProcPrice_Update
    @HInterID int
as
begin
    update Gy_ProcPrice
    set HPrice = s.HPrice, HFixPrice = s.HFixPrice, HBeginDate = s.HBeginDate, HEndDate = s.HEndDate, HCostFlag = s.HCostFlag
    from Pay_ProcPriceRequestBillSub s
    where s.HInterID = @HInterID and Gy_ProcPrice.HMaterID = s.HMaterID and Gy_ProcPrice.HProcID = s.HProcID
      and Gy_ProcPrice.HSourceID = s.HSourceID and Gy_ProcPrice.HStopflag = 0
    insert into Gy_ProcPrice (HMaterID, HProcID, HSourceID, HDeptID, HPrice, HFixPrice, HBeginDate, HEndDate, HCostFlag, HStopflag,
        HChecker, HCheckDate, HMaker, HMakeDate, HRemark)
    select s.HMaterID, s.HProcID, s.HSourceID, m.HDeptID, s.HPrice, s.HFixPrice, s.HBeginDate, s.HEndDate, s.HCostFlag, 0,
        m.HChecker, m.HCheckDate, m.HChecker, m.HCheckDate, m.HBillNo
    from Pay_ProcPriceRequestBillSub s
    inner join Pay_ProcPriceRequestBillMain m on m.HInterID = s.HInterID
    where s.HInterID = @HInterID
      and not exists (select 1 from Gy_ProcPrice p where p.HMaterID = s.HMaterID and p.HProcID = s.HProcID and p.HSourceID = s.HSourceID and p.HStopflag = 0)
end
GO

-- 工艺路线审核并启用：同一物料只有这一条在用
create procedure h_p_Gy_RoutingCheckAndUsed
    @HInterID int,
    @HUser varchar(255)
as
begin
    update Gy_RoutingBillMain set HUseFlag = 0
    where HInterID <> @HInterID and HMaterID = (select HMaterID from Gy_RoutingBillMain where HInterID = @HInterID)
    update Gy_RoutingBillMain set HChecker = @HUser, HCheckDate = convert(varchar(10), getdate(), 120),
        HUseFlag = 1, HUseMan = @HUser, HUseDate = getdate()
    where HInterID = @HInterID
end
GO

-- 工艺路线反审核：撤销审核与启用
create procedure h_p_Gy_RoutingUsed_Back
    @HInterID int
as
begin
    update Gy_RoutingBillMain set HChecker = '', HCheckDate = '', HUseFlag = 0, HUseMan = '', HUseDate = null
    where HInterID = @HInterID
end
GO

-- 物料的单位成本：最近期间的材料成本单价，料工费 = 材料成本 + 最近期间的工费单价；两表都没有该物料时返回空结果
create procedure h_p_CB_GetMaterPriceCost
    @HMaterID int
as
begin
    declare @HMater decimal(18,6), @HPay decimal(18,6)
    if not exists (select 1 from CB_MaterMoneyCost where HMaterID = @HMaterID)
        and not exists (select 1 from CB_PayMoneyCost where HMaterID = @HMaterID)
    begin
        select 0 as 材料成本, 0 as 料工费 where 1 = 0
        return
    end
    set @HMater = 0
    set @HPay = 0
    select top 1 @HMater = HPrice from CB_MaterMoneyCost where HMaterID = @HMaterID order by HYear desc, HPeriod desc
    select top 1 @HPay = HPrice from CB_PayMoneyCost where HMaterID = @HMaterID order by HYear desc, HPeriod desc
    select @HMater as 材料成本, @HMater + @HPay as 料工费
end
GO
