namespace Server.Model
{
    public enum PrintSheetTypeEnum
    {
        /// <summary>
        ///  不打印类型
        /// </summary>
        NONE =0,
        #region 进销存单据
        /// <summary>
        /// （销售出仓）报表名称 如：SheetSOPrint
        /// </summary>
        SaleOrderSheet,
        /// <summary>
        /// 销售出仓  订单：SO
        /// </summary>
        SheetSO,
        /// <summary>
        /// 销售退仓 订单：RI
        /// </summary>
        SheetRI,
        /// <summary>
        /// 采购进仓 报表名称：PurOrderSheet
        /// </summary>
        PurOrderSheet,
        /// <summary>
        /// 采购进仓 订单：PI
        /// </summary>
        SheetPI,
        /// <summary>
        ///采购退仓 SheetRO
        /// </summary>
        SheetRO,
        /// <summary>
        ///进出单 报表名称：SheetCR；按不同的传入opertype，订单也不同 IO01、IO02、IO03、IO04
        /// </summary>
        SheetCR,
        /// <summary>
        /// 其他调整
        /// </summary>
        SheetOO,
        /// <summary>
        /// PC价格单 报表名称：PcPriceSheet
        /// </summary>
        PcPriceSheet,
        /// <summary>
        /// 市场价格单 报表名称：ChangerPriceSheet
        /// </summary>
        ChangerPriceSheet,
        /// <summary>
        /// 盘点单 报表名称：SheetPD
        /// </summary>
        SheetPD,
        /// <summary>
        /// 初始出仓单
        /// </summary>
        SaleOutResultSheet,
        /// <summary>
        /// 往来账欠款 报表名称：CusSupCostSheet
        /// </summary>
        CusSupCostSheet,
        /// <summary>
        /// 付款单 报表名称：PaymentSheet
        /// </summary>
        PaymentSheet,
        /// <summary>
        /// 收款单 报表名称：RecPaySheet
        /// </summary>
        RecPaySheet,
        /// <summary>
        /// 市场价格表 报表名称：ChangerBsePriceSheet
        /// </summary>
        ChangerBsePriceSheet,
        /// <summary>
        /// 专柜客户价格 报表名称：PNCustsPriceSheet
        /// </summary>
        PNCustsPriceSheet,
        //调拔单pickDate
        SheetAP,
        //订货通知单
        SheetDY,
        //增值单掉
        SheetDI,
        //报损单
        SheetDO,
        //报损调价单
        SheetMD,
        //新品入库通知单
        SheetCH,
        //退货通知单
        SheetJK,
        //订货单
        SheetRP,
        //调拔通知单
        SheetYP,
        //调拔通知单
        SheetYH,
        //采购单
        SheetPO,
        //退货单
        SheetRA,
        //盘盈单
        SheetMI,
        //盘亏单
        SheetMO,
        //生产任务
        SheetJO,
        //生产入库单
        SheetPX,
        #endregion
        #region POS系统使用单据
        //POS出仓打印模板
        SheetPosTmpl,
        //POS订单打印
        SheetPosOrderPrt,
        //POS小票打印
        PosPrint,
        //扫码枪这类
        SheetCS
        #endregion
    }
}
