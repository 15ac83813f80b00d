/*
 * Subscription states. Empty is the zero default and is separate from SUB_UNKNOWN, which is itself
 * a defined state.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum SubScriptionState
    {
        Empty = 0,
        SUB_UNKNOWN,                 // "同意完了していない。"
        SUB_NOTSUPPORT,              // "年齢未確認、地域が対象外"
        SUB_SUPPORT_UNKNOWN,         // "同意済で、宛先確認未完了"
        SUB_SUPPORT_ACTIVE,          // "同意済で、宛先確認済で、宛先完了"
        SUB_SUPPORT_INACTIVE,        // "同意済で、宛先確認済で、宛先未登録"
    }
}
