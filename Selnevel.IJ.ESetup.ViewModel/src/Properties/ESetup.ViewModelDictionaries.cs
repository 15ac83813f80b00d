using System.Collections.Generic;

namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    /// <summary>
    /// ESetupのViewModel層の辞書の定義です。
    /// </summary>
    public static class ViewModelDictionaries
    {
        /// <summary>
        /// 設定のファサードです。
        /// </summary>
        public static IViewModelDictionaries Dictionaries { set; get; }

        /// <summary>
        /// PIXMAクラウドリンクを必要とする機器かどうかを管理する辞書を取得します。
        /// </summary>
        internal static IReadOnlyDictionary<ESPControlType, string> ESPDefaultResouceDictionary => Dictionaries?.ESPDefaultResouceDictionary;
    }
}
