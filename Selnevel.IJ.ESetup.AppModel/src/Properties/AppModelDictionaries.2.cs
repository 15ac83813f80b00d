/*
 * Declares the lookup tables the app model reads: download folder names, required and ignored app
 * lists, ESP language limits, and manual link IDs.
 */
using System.Collections.Generic;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.AppModel.Properties
{
    internal enum DefaultPrinterSettingType
    {
        NOTSUPPORT,
        DEFAULT_ON,
        DEFAULT_OFF
    }

    public interface IAppModelDictionaries
    {
        /// <summary>
        /// A type with no entry here gets no folder and is skipped on deletion.
        /// </summary>
        IReadOnlyDictionary<DLProcessType, string> DLProcessTypeFolderDictionary { get; }

        IReadOnlyList<string> RequiredJPAppList { get; }

        IReadOnlyList<string> RequireOverseadAppList { get; }

        IReadOnlyList<string> JPAppIgnoreList { get; }

        IReadOnlyList<string> OverseadAppIgnoreList { get; }

        IReadOnlyDictionary<string, string> DriverAppDictionary { get; }

        IReadOnlyDictionary<string, string> ESPIniPathDictionary { get; }

        IReadOnlyList<string> ESPNotSupportLangIDList { get; }

        IReadOnlyList<string> ESPNotSupportRegionList { get; }

        /// <summary>
        /// The outer key is a controller class name, and the inner key is a culture ID mapped to
        /// the manual's rid value.
        /// </summary>
        IReadOnlyDictionary<string, Dictionary<string, string>> UrlDictionary { get; }
    }

    internal enum StartmenuAppDLShortcutType
    {
        NOTSUPPORT,
        STARTMENU2_TYPE1,
        STARTMENU2_TYPE2
    }
}
