/*
 * Turns a dictionary of ESP wording into five bindable strings (title, message, footer, agree and
 * disagree button text) and supplies two commands that move to the next view. Derived view models
 * call GetESPResourceIDList to learn which resource IDs to request and fetch the wording for those
 * IDs. They then call SetResouceText once per control type, which finds the control's resource ID
 * through GetESPTargetResID, unescapes the text and stores it in the matching property. The ID
 * list and the per-control lookup both read the same default table in ViewModelDictionaries, so
 * the requested IDs and the looked-up IDs come from one source.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common
{
    /// <summary>
    /// Espメッセージの共通クラス
    /// </summary>
    public abstract class EspViewModelBase : ESetupViewModelBase
    {
        /// <summary> 
        /// ESPタイトル
        /// </summary>
        private string espTitle;

        /// <summary>　
        /// ESPメッセージ
        /// </summary>
        private string espMessage;

        /// <summary>
        /// ESPメッセージフッター
        /// </summary>
        private string espFooter;

        /// <summary>
        /// Agree ボタン
        /// </summary>
        private string espAgreeButton;

        /// <summary>
        /// Disagree ボタン
        /// </summary>
        private string espDisagreeButton;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">objectArgs</param>
        /// <param name="caller">呼び出し元のファイルの絶対パス</param>
        public EspViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null)
            : base(objectArgs, ExitButtonState.Display, caller)
        {
            // Agree and Disagree run the identical action, GoToNext, so from this class alone both
            // buttons lead forward the same way and neither command passes on which choice was
            // made.
            this.AgreeCommand =
                this.RegisterCommand(() => { this.GoToNext(); }, "AgreeCommand", ViewCommandType.GoToNextView);

            this.DisagreeCommand =
                this.RegisterCommand(() => { this.GoToNext(); }, "InnerCommandForSelectOk", ViewCommandType.GoToNextView);
        }

        /// <summary>
        /// Gets or sets Agree ボタンのコマンド
        /// </summary>
        public CommandExecutor AgreeCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Disagree ボタンのコマンド
        /// </summary>
        public CommandExecutor DisagreeCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Ok ボタンのコマンド
        /// </summary>
        public CommandExecutor InnerCommandForSelectOk
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets ESPタイトル
        /// </summary>
        public string EspTitle
        {
            get
            {
                return this.espTitle;
            }

            set
            {
                // All five text properties store their value through SetViewStateProperty from the
                // base class rather than writing the field directly.
                this.SetViewStateProperty<string>(ref this.espTitle, value);
            }
        }

        /// <summary>
        /// Gets or sets ESPメッセージ
        /// </summary>
        public string EspMessage
        {
            get
            {
                return this.espMessage;
            }

            set
            {
                this.SetViewStateProperty<string>(ref this.espMessage, value);
            }
        }

        /// <summary>
        /// Gets or sets ESPメッセージフッター
        /// </summary>
        public string EspFooter
        {
            get
            {
                return this.espFooter;
            }

            set
            {
                this.SetViewStateProperty<string>(ref this.espFooter, value);
            }
        }

        /// <summary>
        /// Gets or sets Agree ボタンのコンテント
        /// </summary>
        public string EspAgreeButton
        {
            get
            {
                return this.espAgreeButton;
            }

            set
            {
                this.SetViewStateProperty<string>(ref this.espAgreeButton, value);
            }
        }

        /// <summary>
        /// Gets or sets Disagree ボタンのコンテント
        /// </summary>
        public string EspDisagreeButton
        {
            get
            {
                return this.espDisagreeButton;
            }

            set
            {
                this.SetViewStateProperty<string>(ref this.espDisagreeButton, value);
            }
        }

        /// <summary>
        /// 指定の表示要素にESP文言をセットする.
        /// </summary>
        /// <param name="resources">ESP文言（画面種別で取得済み）辞書.</param>
        /// <param name="targetControl">設定対象コントロール.</param>
        /// <returns>Control.Content にセットした文字列</returns>
        internal string SetResouceText(Dictionary<string, string> resources, ESPControlType targetControl)
        {
            // A null dictionary leaves every property untouched and yields an empty string, so a
            // caller can pass a failed lookup straight through.
            if (resources == null)
            {
                return string.Empty;
            }

            string resID = GetESPTargetResID(targetControl);

            string value;
            // A missing entry also returns an empty string without touching the property, so the
            // property keeps its earlier value, which is null if nothing set it before.
            if (!resources.TryGetValue(resID, out value))
            {
                return string.Empty;
            }

            // XMLにセットされている改行、"等をコントロールに反映可能な文字列に置き換える
            string strForSetToView = value.Replace("\\n", "\n").Replace("\\\"", "\"");

            // By this point each two-character sequence backslash-n has become a real line break
            // and each backslash-quote a plain quote; for example, stored text Line1\nLine2 with a
            // literal backslash becomes two lines.
            switch (targetControl)
            {
                case ESPControlType.ESP_TITLE:
                    {
                        this.EspTitle = strForSetToView;
                        break;
                    }

                case ESPControlType.ESP_MESSAGE:
                    {
                        this.EspMessage = strForSetToView;
                        break;
                    }

                case ESPControlType.ESP_FOOTER:
                    {
                        this.EspFooter = strForSetToView;
                        break;
                    }

                case ESPControlType.ESP_AGREEBTN:
                    {
                        this.EspAgreeButton = strForSetToView;
                        break;
                    }

                case ESPControlType.ESP_DISAGREEBTN:
                    {
                        this.EspDisagreeButton = strForSetToView;
                        break;
                    }
            }

            // A control type outside the five cases sets no property, but the converted text is
            // still returned.
            return strForSetToView;
        }

        /// <summary>
        /// ESP文言のリソースID一覧を取得する
        /// （リソーステーブルから文言を取得する時に使用する呼び出し側への引数用）
        /// </summary>
        /// <returns>ESP文言のリソースID一覧</returns>
        internal static List<string> GetESPResourceIDList()
        {
            // Returns the table's values in enumeration order, one per pair, keeping duplicates;
            // when the table is null it returns null rather than an empty list, and callers
            // receive that null unchanged.
            var targetDictionary = ViewModelDictionaries.ESPDefaultResouceDictionary;
            if (targetDictionary == null)
            {
                return null;
            }

            List<string> espResourceIDList = new List<string>();
            foreach (var pair in targetDictionary)
            {
                espResourceIDList.Add(pair.Value);
            }

            return espResourceIDList;
        }

        /// <summary>
        /// ESP文言のリソースIDを取得する
        /// </summary>
        /// <param name="targetControl">ESP文言のコントロールタイプ</param>
        /// <returns>ESP文言のリソースID</returns>
        internal static string GetESPTargetResID(ESPControlType targetControl)
        {
            // Scans the pairs linearly and returns the value of the first pair whose key equals
            // the control type; returns an empty string when the table is null or no pair matches.
            var targetDictionary = ViewModelDictionaries.ESPDefaultResouceDictionary;
            if (targetDictionary == null)
            {
                return string.Empty;
            }

            foreach (var pair in targetDictionary)
            {
                if (pair.Key == targetControl)
                {
                    return pair.Value;
                }
            }

            return string.Empty;
        }
    }
}
