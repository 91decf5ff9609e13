using UnityEngine;

#if UNITY_ANDROID
#elif UNITY_IOS
using UnityEngine.Apple.ReplayKit;
#endif
/// <summary>
/// 广告类型
/// </summary>
public enum ADType {
    /// <summary>
    /// 复活
    /// </summary>
    REVIVE,
    /// <summary>
    /// 双倍
    /// </summary>
    DOUBLE,
    /// <summary>
    /// 视频
    /// </summary>
    VIDEO,
    /// <summary>
    /// 全屏广告
    /// </summary>
    FULLAD,
}
public enum ADShowVersion {
    versionDefault = -1,
    versionCurrent = 0,
    veersionnew = 1
}
public enum ADChannelVersion {
    versionDefault = -1,
    versionCurrent = 0,
    veersionnew = 1
}
public enum ADID : long {
    /// <summary>
    /// 视频复活
    /// </summary>
    Relive = 1000000000000001,

    /// <summary>
    /// 签到
    /// </summary>
    Sign = 102,
    /// <summary>
    /// 日常任务
    /// </summary>
    DailyTask = 103,
    /// <summary>
    /// 成就 视频领取奖励
    /// </summary>
    Achievement = 104,
    /// <summary>
    /// 离线收益
    /// </summary>
    Offline = 1000000000000002,
    /// <summary>
    /// 召唤角色
    /// </summary>
    Trail = 1000000000000003,
    /// <summary>
    ///  幸运转盘
    /// </summary>
    Turntable = 1000000000000004,
    /// <summary>
    /// 幸运转盘双倍
    /// </summary>
    TurntableDouble = 108,
    /// <summary>
    /// 结算领取双倍
    /// </summary>
    SettleDouble = 1000000000000005,
    /// <summary>
    /// 视频购买角色
    /// </summary>
    BuyCharacter = 1000000000000006,
    /// <summary>
    /// 开启宝箱
    /// </summary>
    OpenChest = 111,
    /// <summary>
    /// 视频升级角色
    /// </summary>
    UpgradeCharacter = 112,
    /// <summary>
    /// 视频补充体力
    /// </summary>
    AddTick = 113,
    /// <summary>
    /// 金币不足视频补充
    /// </summary>
    AddCoin = 1000000000000007,
    /// <summary>
    /// 钻石不足视频补充
    /// </summary>
    AddStone = 1000000000000007,
    AddLife = 1000000000000007,
    /// <summary>
    /// 视频签到
    /// </summary>
    SignWeek = 117,
    /// <summary>
    /// 合并购买角色
    /// </summary>
    MergeShopBuy = 1000000000000008,
    /// <summary>
    /// 神秘礼包
    /// </summary>
    MergeAirDropSevenPercentOff = 1000000000000009,
    /// <summary>
    /// 神秘礼包
    /// </summary>
    MergeAirDropSixtySec = 1000000000000009,
    /// <summary>
    /// 高级礼包
    /// </summary>
    MergeGifePackage = 1000000000000010,
    /// <summary>
    /// 购买钻石双倍
    /// </summary>
    MergeStoneDoubleNewLevelUnlock = 1000000000000011,
    /// <summary>
    /// 生产金币
    /// </summary>
    MergeEarningSixtySec = 1000000000000012,
    /// <summary>
    /// 合并宝箱金币不足
    /// </summary>
    MergeCoinShortageVideoBuy = 124,
    /// <summary>
    /// 视频增加屏幕上限
    /// </summary>
    AddCleanScreen = 125,
    /// <summary>
    /// 使用视频第一赢禁令卡牌
    /// </summary>
    UseFirstWinmon = 126,
    /// <summary>
    /// 使用视频第二赢禁令卡牌
    /// </summary>
    UseSecondWinmon = 127,
}
public enum ADSDKErrorCode {
    //广告请求成功
    Code20000 = 20000,
    //请求参数有误
    Code40000 = 40000,
    //签名校验失败
    Code40001 = 40001,
    //没有广告资源
    Code40002 = 40002,
    //请求时间已过期
    Code40003 = 40003,
    //应用不存在
    Code40004 = 40004,
    //应用被冻结
    Code40005 = 40005,
    //应用没有任何广告位见
    Code40006 = 40006,
    //广告位不存在
    Code40007 = 40007,
    //广告位与应用不匹配
    Code40008 = 40008,
    //广告位被冻结
    Code40009 = 40009,
    //开发者账号被冻结或不存在
    Code40010 = 40010,
    //广告尺寸参数错误
    Code40011 = 40011,
    //视频广告播放异常失败
    Code40012 = 40012,
    //没有可请求的视频广告
    Code40013 = 40013,
    //视频广告把所有url全部空缓存失败
    Code40014 = 40014,
    //获取视频广告时播放开始缓存超时
    Code40015 = 40015,
    //获取视频广告时播放中间缓存超时
    Code40016 = 40016,
    //视频播放逻辑异常
    Code40017 = 40017,
    //本地上报总记录数为0
    Code40018 = 40018,
    //原生素材解析错误
    Code40019 = 40019,
    //用户拒绝权限
    Code40020 = 40020,
    //测试设备不支持定向广告
    Code40021 = 40021,
    //Banner 状态更新失败
    Code40022 = 40022,
    //原生广告缓存失败
    Code40023 = 40023,
    //不支持该素材类型
    Code40024 = 40024,
    Code50001 = 50001,
    //召唤比赛人数错误
    Code60001 = 60001,
    //召唤比赛次数错误
    Code60002 = 60002,
    //召唤比赛对象错误
    Code60007 = 60007,
    //发生未知错误
    CodeN1 = -1,
    //没有广告可用（底层没有回调任何映射统计，只作为报错提示在播放失败里面）
    CodeN2 = -2,
    //广告时机不满足（底层没有回调任何映射统计，只作为输出log实用）
    CodeN3 = -3,
    //广告冷却时间内（没有请求时机满足）
    CodeN4 = -4,
    //没有广告可播放
    CodeN5 = -5,
    //获取广告时机失败
    CodeN6 = -6,
    //广告插屏缓存失败
    CodeN7 = -7,
    //请求广告解析分发失败
    CodeN8 = -8,
    //视频广告播放失败
    CodeN9 = -9,
    //SDK未初始化成功
    CodeN10 = -10,
    //请求广告超时
    CodeN11 = -11,
    CodeN12 = -12,
    //Code20000 以前都是未请求到广告的情况
    //设定时机值（101往下才是请求到了，但有其他原因导致没有广告可展示的情况）
    //不是request,被请求者拒绝
    Code101 = 101,
    //广告请求时间戳过久
    Code102 = 102,
    //没有广告素材
    Code103 = 103,
    //缓存视频失败
    Code104 = 104,
    //没有可播放视频广告
    Code105 = 105,
    //没有可展示开屏广告
    Code106 = 106,
    //没有可展示Banner广告
    Code107 = 107,

}
