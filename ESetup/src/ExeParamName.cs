/*
 * Launch parameter names, paired with values when ESetupExeParam is created. UserName together
 * with INTEGRATIONFOLDERNAME marks a store-app launch, and OfflineMode selects DebugMode's offline
 * tables.
 */
namespace Selnevel.IJ.ESetup.App
{
    internal enum ExeParamName
    {
        Unknown = 0,
        LangID = 1,
        DotNetVersion = 2,
        DotNetInstallTime = 3,
        Residence = 4,
        LoginUserAccount = 5,
        LogOutListner = 6,
        OnlinePathIn = 7,
        OnlinePathOut = 8,
        OfflinePathIn = 9,
        OfflineMode = 10,
        Default = 11,
        ChangeTimeout = 12,
        ChangeSupportedDevice = 13,
        TsharkAdapterName = 14,
        TsharkArgs = 15,
        TsharkPath = 16,
        UserName = 17,
        INTEGRATIONFOLDERNAME = 18,
        LogLevel = 19,
    }
}
