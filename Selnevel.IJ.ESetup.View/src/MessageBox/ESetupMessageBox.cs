/*
 * Shows message boxes for this application. The static Show creates an instance for the language
 * ID held in CommonViewSettings and hands the message type and sub-message to ShowBase. The two
 * overrides supply the box content, looked up by MessageBoxType, and map the WPF MessageBoxResult
 * onto the project's MessageBoxReturnType.
 */
using Selnevel.IJ.Common.View.MessageBox;
using Selnevel.IJ.Common.View.Properties;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.View.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System.Windows;

#region namespace
namespace Selnevel.IJ.ESetup.View.MessageBox
{
	/// <summary>
	/// ESetup用のメッセージボックスクラス
	/// </summary>
	public class ESetupMessageBox : AppMessageBoxBase<MessageBoxReturnType, MessageBoxType>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="exeLangID">ExeLang</param>
		public ESetupMessageBox(string exeLangID) : base(exeLangID)
		{
		}

		/// <summary>
		/// メッセージ表示
		/// </summary>
		/// <param name="messageBoxType">MessageBoxType</param>
		/// <param name="subMessage">Sub Message</param>
		/// <param name="owner">The owner window.</param>
		/// <returns>MessageBoxReturnType</returns>
		public static MessageBoxReturnType Show(MessageBoxType messageBoxType, string subMessage, Window owner = null)
		{

			var mb = new ESetupMessageBox(CommonViewSettings.ExeLangID);
			// The sub-message is passed through GeneralPurposeOperator.AddStringLRM before
			// display. Owner may be left null.
			return mb.ShowBase(messageBoxType, GeneralPurposeOperator.AddStringLRM(subMessage), owner);
		}

		/// <summary>
		/// Messageboxの種別からインターフェースの実態を返す
		/// </summary>
		/// <param name="messageBoxType">MessageBoxの種別</param>
		/// <returns>MessageBox情報のインターフェース</returns>
		protected override IMessageBoxInfo CreateMessgeBoxInfo(MessageBoxType messageBoxType)
		{
			// Indexing the read-only dictionary throws KeyNotFoundException when the
			// MessageBoxType has no entry. The entry's Update() result is what gets returned.
			return ViewDictionaries.MessageBoxTypeInfoDictonary[messageBoxType].Update();
		}

		/// <summary>
		/// MessageBoxResultを対象プロジェクトで定義された型に変換
		/// </summary>
		/// <param name="messageBoxResult">変換対象</param>
		/// <returns>変換結果</returns>
		protected override MessageBoxReturnType ConvertMessageBoxReturn(MessageBoxResult messageBoxResult)
		{
			switch (messageBoxResult)
			{
				case MessageBoxResult.None:
					return  MessageBoxReturnType.None;
				case MessageBoxResult.Cancel:
					return MessageBoxReturnType.Cancel;
				case MessageBoxResult.No:
					return MessageBoxReturnType.No;
				case MessageBoxResult.OK:
					return MessageBoxReturnType.Ok;
				case MessageBoxResult.Yes:
					return MessageBoxReturnType.Yes;
				// Any other result, such as Abort or Retry, is reported as None, the same as an
				// explicit None.
				default:
					return MessageBoxReturnType.None;
            }
		}
	}
}
#endregion
