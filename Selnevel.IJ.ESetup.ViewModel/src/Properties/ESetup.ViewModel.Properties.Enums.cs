/*
 * Declares the value sets that view-model code uses to pick popups and message boxes, record
 * adapter, signal and interface states, describe printers and print languages, and track privacy,
 * subscription, consent and dialog-result states. None of the members set a value except PdlType's
 * first, so the rest count up from 0 in declaration order. Most sets open with Empty, which is
 * what a field of that type holds until code assigns it.
 */
using System.Windows;

namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    /// <summary>
    /// Members take 0, 1, 2 and so on in order, so inserting one mid-list renumbers every member
    /// after it.
    /// </summary>
    public enum PopupType
    {
        /// <summary>
        /// Empty is 0, the default of an unassigned PopupType.
        /// </summary>
        Empty,
        Processing,
        ClSConfirmConnectMethodSetup,
        ClSConfirmConnectContinueSetup,
        NicDiable,
        ConnectionFail,
        UluruConnectionFail,
        SelectSsidApSearch,
        SelectSsid5GHz,
        SelectSsidNotConnected,
        SearchWithIPFail,
        UluruSearchWithIPFail,
        SearchWithIPFail_UnsupportDevice,
        ClSConfirmPrinterNameSetup,
        InstallError,
        UluruInstallError,
        CertCheckError,
        UluruCertCheckError,
        CommonDownloadCancel,
        UniqueDownloadCancel,
        UluruUniqueDownloadCancel,
        CommonDownloadError,
        UniqueDownloadError,
        PrinterInfoDownloadError,
        UluruPrinterInfoDownloadError,
        UluruDownloadError,
        PrinterInfoDownloadErrorAfterCLS,
        WiredConfirmConnectMethodSetup,
        WirelessConfirmConnectMethodSetup,
        USBConfirmConnectMethodSetup,
        ConfirmNWSetup,
        CheckChangePCSsid,
        SsidAutoPasswordCheck,
        InputPassword,
        CommonEULA,
        CompositeExistsError,
        IPSearchCompositeExistsError,
        UluruCompositeExistsError
    }

    public enum MessageBoxType
    {
        Empty,
        DetectUnsupportedPrinterCLS,
        NetworkTroubleShootGuide,
        RecommendOpenUSBWebManual,
        SendTestPrintData,
        DisagreeEULA,
        AskAgeForSendingInformation,
        NotSupportOS,
        NotSupportResolution,
        ReadJsonFailed,
        NetworkTroubleShootGuide_Uluru,
        ConfirmCancelDriverInstall,
        ConfirmCancelDriverInstall_Uluru
    }

    /// <summary>
    /// No Empty member here, so an unassigned level reads as Low (0); values rise with strength, so
    /// Low &lt; Middle &lt; High compares as expected.
    /// </summary>
    public enum RadioAntennaLevel
    {
        Low,
        Middle,
        High
    }

    public enum WiredNicState
    {
        Empty,
        NoNics, //未检测到任何网卡
        Enable, //有网卡启用
        Disable, //有网卡关闭,但未启用
        Connected
    }

    /// <summary>
    /// Same members and numbers as WiredNicState but a separate type, so converting between them
    /// needs an explicit cast, which maps by number.
    /// </summary>
    public enum WifiNicState
    {
        Empty,
        NoNics, //未检测到任何网卡
        Enable, //有网卡启用
        Disable, //有网卡关闭,但未启用
        Connected
    }

    //选择SSID时输入密码任务的报错
    public enum SelectSsidErrorState
    {
        Empty,
        PasswordError,
        PasswordFormatError
    }

    /// <summary>
    /// Three states rather than a bool, so Empty (0) can be told apart from Yes and No.
    /// </summary>
    public enum IsWCKeyExist
    {
        Empty,
        Yes,
        No
    }

    /// <summary>
    /// Empty (0) and None (1) are different values; a default field is Empty, not None.
    /// </summary>
    public enum SupportIF
    {
        Empty,
        None,
        Usb,
        Wired,
        Wireless
    }

    public enum SupportWifiIF
    {
        Empty,
        None,
        Infra,
        Direct
    }

    public enum PrinterCategory
    {
        Empty,
        MFP,
        SFP
    }

    public enum PdlType
    {
        /// <summary>
        /// PDL_NONE is pinned to 0 and the rest follow in order, e.g. PDL_UFRII is 4 and PDL_BDL is
        /// 9.
        /// </summary>
        PDL_NONE = 0,
        PDL_PCL5,
        PDL_PS3,
        PDL_PCL6,
        PDL_UFRII,
        PDL_UFRIILT,
        PDL_CARPS2,
        PDL_LIPSLX,
        PDL_FAX,
        PDL_BDL
    }

    public enum WebManualPrivacyPolicyType
    {
        Empty,
        WEB_PrivacyPolicy,
        WEB_PrivacyPolicyCN,
        WEB_ServiceDetail,
        WEB_ServiceDetailCN,
        WEB_AnalysisDetail,
        WEB_AnalysisDetailCN
    }

    /// <summary>
    /// Empty (0) comes before SUB_UNKNOWN (1), so an unassigned field differs from an explicit
    /// unknown state.
    /// </summary>
    public enum SubScriptionState
    {
        Empty,
        SUB_UNKNOWN,
        SUB_NOTSUPPORT,
        SUB_SUPPORT_UNKNOWN,
        SUB_SUPPORT_ACTIVE,
        SUB_SUPPORT_INACTIVE
    }

    public enum SendingInfoDetailsType
    {
        Empty,
        NoNeed,
        NeedAskAgeBeforeShowDetails,
        ShowSendingInfoDetails,
        ShowSendingInfoDetailsForChina
    }

    /// <summary>
    /// None is 0 and is the default result; this set has no Empty member.
    /// </summary>
    public enum MessageBoxReturnType
    {
        None,
        Cancel,
        No,
        Ok,
        Yes
    }
}
