/*
 * Picks the manual URL for a view-model class name. The finish screen gets the portal site. A
 * class with a URL-table entry for the current UI culture gets the web manual URL with that entry
 * as its rid query value. Every other case gets the default URL.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.AppModel.Properties;
using System.Linq;

namespace Selnevel.IJ.ESetup.AppModel.ESetupAppModels
{
    /// <summary>
    /// ESP用Webからマニュアルを閲覧する機能
    /// </summary>
    public static class ESetupWebManualProcessor
    {
        public static string GetManualUrl(string className)
        {
            if (className == "FinishViewModelBase")
            {
                return AppModelConstants.PortalSite;
            }

            // The class must be in the table and must also have an entry for the culture ID;
            // failing either check falls through to the default URL.
            if (AppModelDictionaries.UrlDictionary.Keys.Contains(className) &&
                AppModelDictionaries.UrlDictionary[className].TryGetValue(CommonViewModelSettings.ExeLangCultureID, out string lang))
            {
                //index.html?rid=1049へアクセス
                return AppModelConstants.WebManualURL + "?rid=" + lang;
            }

            return AppModelConstants.DefaultURL;
        }
    }
}
