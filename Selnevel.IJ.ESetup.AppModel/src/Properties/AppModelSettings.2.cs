/*
 * Declares runtime settings for the app model and shared enums for account type, result codes and
 * download kinds.
 */
using System;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.ESetup.AppModel.Properties
{
    public interface IAppModelSettings
    {
        IntPtr ApplicationWindowHandle { get; set; }

        string Market { get; set; }

        AccountType LoginUserAccount { get; set; }
    }

    public enum AccountType
    {
        Empty,

        Admin,

        Standard
    }

    public enum UluruResultType : int
    {
        SUCCESS = 0,
        LOWRESOLUTION,
        UNSUPPORTOS,
        PARAMERROR,
        SETUPFAIL,
    }

    /// <summary>
    /// Each value names one download subfolder, and deletion walks through all of them.
    /// </summary>
    public enum DLProcessType
    {
        LATEST,
        SENDDETAILS,
        APPXML,
        APPMODULE,
    }
}
