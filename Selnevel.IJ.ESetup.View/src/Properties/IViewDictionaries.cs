using Selnevel.IJ.Common.View.MessageBox;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.ESetup.View.Properties
{
    /// <summary>
    /// View用のディクショナリ保持用インターフェース
    /// </summary>
    public interface IViewDictionaries
    {
        /// <summary>
        /// Popupの種別とPopupに表示するViewのTypeを保持するDictionary
        /// </summary>
        IReadOnlyDictionary<PopupType, Type> PopupTypeDictionary { get; }

        /// <summary>
        /// MesageBoxのInfoデータをMessageBoxTypeで関連付けるDictionary
        /// </summary>
        IReadOnlyDictionary<MessageBoxType, IMessageBoxInfo> MessageBoxTypeInfoDictonary { get; }
    }
}
