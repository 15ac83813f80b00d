/*
 * What GetShowSendingInformationDetailsType tells the view to show, including a separate China
 * variant.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum SendingInfoDetailsType
    {
        Empty = 0,
        NoNeed,

        // 詳細表示前の年齢確認
        NeedAskAgeBeforeShowDetails,

        // 通信許可
        ShowSendingInfoDetails,

        ShowSendingInfoDetailsForChina
    }
}
