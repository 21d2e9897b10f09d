// Stand-in for the TJ SDK's callback event keys: TJ.EventType and its Chinese-named twin TJ.DevKit.EventType.
namespace TJ
{
    public enum EventType
    {
        Click, Close, Expose,
        NoAds, Reward, NoReward,
        Success, Failure, Error, Cancel, Complete, Statistic,
    }
}

namespace TJ.DevKit
{
    public enum EventType
    {
        点击, 关闭, 曝光,
        没有广告, 发放奖励, 不发奖励,
        成功, 失败, 错误, 取消, 结束, 统计,
    }
}
