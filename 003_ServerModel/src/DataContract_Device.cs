/*
 * Declares the data contracts for operator, member and device calls. These cover an operator's
 * grant flag and discount limits, the numeric grant-kind codes, member card lookup results, the
 * next flow number, stock lookups, registration details and cashier device settings. Every class
 * except OperGrant is a bag of auto-properties marked [DataMember], so DataContractSerializer
 * writes each property under its own name. A member missing from an incoming message keeps its
 * default, such as null, 0 or false. [Serializable] lets the same types pass through binary
 * serialization as well. No type here holds logic: callers fill the properties on one side and
 * read them on the other.
 */
using System;
using System.Runtime.Serialization;
using Server.Model.items_talrorex;

namespace Server.Model
{
    #region session 中存储的信息

    /// <summary>
    /// 操作员分工
    /// </summary>
    [Serializable]
    [DataContract]
    public class OperPosGrantResponse
    {
        /// <summary>
        /// 授权标示
        /// </summary>
        [DataMember]
        public string isgrant
        {
            // Held as a string, not a bool, so the set of flag values is whatever the producer
            // writes; nothing in this type checks it.
            get;
            set;
        }
        /// <summary>
        /// 操作员号
        /// </summary>
        [DataMember]
        public string operId
        {
            get;
            set;
        }

        /// <summary>
        /// 操作员名
        /// </summary>
        [DataMember]
        public string operName
        {
            get;
            set;
        }
        /// <summary>
        /// 限定折扣
        /// </summary>
        [DataMember]
        public decimal limitdiscount
        {
            // Decimal keeps a rate such as 0.85 exact, where a double would not. A message that
            // omits this member deserializes to 0, and a reader cannot tell that from an explicit
            // 0.
            get;
            set;
        }
        /// <summary>
        /// 整单折扣
        /// </summary>
        [DataMember]
        public decimal savediscount
        {
            // Same default-to-0 rule as limitdiscount when the member is absent.
            get;
            set;
        }
    }

    /// <summary>
    /// 分工类型表
    /// </summary>
    public class OperGrant
    {
        /// <summary>
        /// Grant codes run from 0 to 31 with no gaps, and 12, 20 and 25 carry NotUse names. These
        /// are public static int fields, not const, so they are read at run time. That means they
        /// cannot be used as switch case labels or attribute arguments; compare against them with
        /// if/else or a lookup instead.
        /// </summary>
        public static int UnKonwn = 0;              //0 全部权限
        public static int PosOperGrantItemReturn = 1;   //1 商品退货
        public static int PosOperGrantItemPresent = 2;  //2 商品赠送
        public static int PosOperGrantItemDiscount = 3; //3 商品折扣
        public static int PosOperGrantBillDisCount = 4; //4 整单折扣
        public static int PosOperGrantCasPay = 5;       //5 取款垫零
        public static int PosOperGrantBillDelete = 6;   //6 小票删除
        public static int PosOperGrantCashReport = 7;   //7 交班报表
        public static int PosOperGrantBillSuppend = 8;  //8 挂起解挂
        public static int PosOperGrantItemDelete = 9;   //9 商品删除
        public static int PosOperGrantItemChgPrice = 10;    //10 商品改价
        public static int PosOperGrantBillQuery = 11;   //11 小票查询
        public static int PosOperGrantNotUse1 = 12;
        public static int PosOperGrantFrontSet = 13;    //13 内置前台设置
        public static int PosOperGrantPosSet = 14;      //14 收银机设置
        public static int PosOperGrantUpload = 15;      //15 小票真传
        public static int PosOperGrantItemInfoQuery = 16;//16 商品资料查询
        public static int PosOperGrantModifyBillBranch = 17;    //17 修改小票门店
        public static int PosOperGrantBillPrintAgain = 18;      //18 小票重打
        public static int PosOperGrantReduceItemQnty = 19;      //19 商品数量折减
        public static int PosOperGrantNotUse4 = 20;      
        public static int PosOperGrantIntegralPunching = 21;      //21 会员积分冲销
        public static int PosOperGrantStockQuery = 22;      //22 商品库存查询
        public static int PosOperGrantMemberQuery = 23;      //23 会员资料查询
        public static int PosOperGrantOfflineSale = 24;      //24 脱机销售
        public static int PosOperGrantNotUse5 = 25;      
        public static int PosOperGrantFrontWantsGoods = 26;      //26 前台要货
        public static int PosOperGrantReceiveGoods = 27;      //27 前台收货
        public static int PosOperGrantItemQnty = 28;      //28 商品数量
        public static int PosOperGrantMicroBill = 29;      //29 微单创建
        public static int PosOperGrantBillBargaining = 30;      //30 当日小票议价
        public static int PosOperGrantInventoryMachineSale = 31;    //31 盘点机销售

    }
    #endregion

    #region 会员信息查询

    /// <summary>
    /// Member card lookup result. VipRechargeResponse embeds this type as vipInfo, so renaming or
    /// retyping a member here changes the wire shape of both messages.
    /// </summary>
    [Serializable]
    [DataContract]
    public class VipInfoResponse
    {
        [DataMember]
        public string card_id
        {
            get;
            set;
        }

        [DataMember]
        public string card_no
        {
            get;
            set;
        }

        [DataMember]
        public string card_type
        {
            get;
            set;
        }

        [DataMember]
        public string type_name
        {
            get;
            set;
        }

        /// <summary>
        /// 优惠方式   0--无    1--即时   2--返券
        /// </summary>
        [DataMember]
        public string saving_flag
        {
            get;
            set;
        }

        /// <summary>
        /// 价格类型  1--原价   2--促销价  3--会员价
        /// </summary>
        [DataMember]
        public string price_type
        {
            get;
            set;
        }

        [DataMember]
        public string vip_name
        {
            get;
            set;
        }

        [DataMember]
        public string vip_sex
        {
            get;
            set;
        }

        /// <summary>
        /// Dates such as birthday and end_date travel as strings, so their format is whatever the
        /// producer writes. This type does no DateTime conversion.
        /// </summary>
        [DataMember]
        public string birthday
        {
            get;
            set;
        }

        /// <summary>
        /// 累计消费次数
        /// </summary>
        [DataMember]
        public int tot_accnum
        {
            // Counters are ints and default to 0 when the member is absent.
            get;
            set;
        }

        /// <summary>
        /// 当前消费次数
        /// </summary>
        [DataMember]
        public int vip_accnum
        {
            get;
            set;
        }

        /// <summary>
        /// An amount carried as text, unlike the int counters above. Whoever reads it must parse
        /// it, and an empty or null value has to be handled before parsing.
        /// </summary>
        [DataMember]
        public string residual_amt
        {
            get;
            set;
        }

        [DataMember]
        public string use_num
        {
            get;
            set;
        }

        [DataMember]
        public string end_date
        {
            get;
            set;
        }

        [DataMember]
        public string status_id
        {
            get;
            set;
        }

        [DataMember]
        public string status_name
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 获取流水单号
    /// </summary>
    [Serializable]
    [DataContract]
    public class MaxFlowNoResponse
    {
        /// <summary>
        /// 日期
        /// </summary>
        [DataMember]
        public string today
        {
            // Both members are strings, so a flow number with leading zeros (for example "0007")
            // keeps them through serialization. A numeric type would drop them.
            get;
            set;
        }

        /// <summary>
        /// 流水单号
        /// </summary>
        [DataMember]
        public string flowNo
        {
            get;
            set;
        }
    }

    #endregion
    #region 商品库存查询
    /// <summary>
    /// Both members are strings left null when omitted. Nothing here validates them, so the handler
    /// decides what an empty item number or cashier number means.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SearchStockRequest
    {
        [DataMember]
        public string ItemNo
        {
            get;
            set;
        }

        /// <summary>
        /// 商品库存类型
        /// </summary>
        [DataMember]
        public string CashierNo
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class SearchStockResponse
    {
        /// <summary>
        /// 商品编码
        /// </summary>
        [DataMember]
        public string Item_no
        {
            get;
            set;
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        [DataMember]
        public string Item_name
        {
            get;
            set;
        }

        /// <summary>
        /// 商品规格
        /// </summary>
        [DataMember]
        public string Item_size
        {
            get;
            set;
        }

        /// <summary>
        /// 商品单位
        /// </summary>
        [DataMember]
        public string Unit_no
        {
            get;
            set;
        }

        /// <summary>
        /// 总库存数量
        /// </summary>
        [DataMember]
        public decimal Stock_qty
        {
            // Decimal, so a fractional stock quantity such as 1.25 comes back without rounding. It
            // is 0 if the member is missing.
            get;
            set;
        }
    }
    #endregion

    #region 取得注册信息
    /// <summary>
    /// BranchNo and PosId have the same names and string types as the members of MaxFlowNoRequest
    /// and SysParmRequest, so a client can copy them across one to one.
    /// </summary>
    [Serializable]
    [DataContract]
    public class RegisterResponse
    {
        [DataMember]
        public string BranchNo
        {
            get;
            set;
        }

        [DataMember]
        public string PosId
        {
            get;
            set;
        }

        [DataMember]
        public string ProductVer
        {
            get;
            set;
        }

        [DataMember]
        public string BranchName
        {
            get;
            set;
        }
    }
    #endregion

    #region 取得收银机配置信息
    /// <summary>
    /// Member names here are branchNo, posId and branch_name. [DataMember] without a Name uses the
    /// property name, and matching is case-sensitive. So these serialize under different element
    /// names than RegisterResponse's BranchNo, PosId and BranchName, and any mapping between the
    /// two types must be written out by hand.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DeviceSetInfo
    {
        [DataMember]
        public string branchNo
        {
            get;
            set;
        }
        [DataMember]
        public string posId
        {
            get;
            set;
        }
        [DataMember]
        public string branch_name
        {
            get;
            set;
        }
    }
    #endregion
}
