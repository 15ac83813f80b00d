using System;
using System.Collections.Generic;
using Selnevel.IJ.Common.View.MessageBox;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.View.Properties
{
    /// <summary>
    /// リソースの辞書類
    /// </summary>
    public static class ViewDictionaries
    {
        /// <summary>
        /// ViewDictionaries
        /// </summary>
        public static IViewDictionaries Dictionaries { get; set; }

        /// <summary>
        /// ポップアップの種類毎の、View側パーツのType辞書
        /// </summary>
        internal static IReadOnlyDictionary<PopupType, System.Type> PopupTypeDictionary =>
            Dictionaries?.PopupTypeDictionary;

        /// <summary>
        /// メッセージボックス情報
        /// </summary>
        internal static IReadOnlyDictionary<MessageBoxType, IMessageBoxInfo> MessageBoxTypeInfoDictonary =>
            Dictionaries?.MessageBoxTypeInfoDictonary;
    }
}
