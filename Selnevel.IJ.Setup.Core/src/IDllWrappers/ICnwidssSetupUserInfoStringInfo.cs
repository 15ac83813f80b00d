/*
 * Holds two strings: a user information text and a version text.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidssSetupUserInfoStringInfo構造体)
    /// </summary>
    public interface ICnwidssSetupUserInfoStringInfo
    {
        string UserInfoCharStr { get; set; }

        string StrVersionStr { get; set; }
    }
}
