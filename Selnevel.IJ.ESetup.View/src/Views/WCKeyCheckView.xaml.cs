/*
 * Code-behind for a yes/no question screen. The Next button's enabled state is exposed as the
 * bindable NextBtnState property. It starts false and becomes true when either radio button is
 * checked, and nothing here sets it back to false. Change notification goes through
 * BindingHelper.SetProperty, with this view as sender. On load, keyboard focus goes to the yes
 * radio button.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.View.Views;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Selnevel.IJ.ESetup.View.Views
{
    /// <summary>
    /// WCKeyCheckView.xaml の相互作用ロジック
    /// </summary>
    public partial class WCKeyCheckView : DirectionFocusUserControl, INotifyPropertyChanged
    {
        #region プロパティ

        /// <summary>
        /// Nextボタンの有効無効状態
        /// </summary>
        private bool nextBtnState;

        #endregion プロパティ

        /// <summary>
        /// PropertyChangedイベント
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// コンストラクター
        /// </summary>
        public WCKeyCheckView()
        {
            InitializeComponent();
            Loaded += WCKeyCheckView_Loaded;
        }

        /// <summary>
        /// Nextボタンの有効無効状態
        /// </summary>
        public bool NextBtnState
        {
            get
            {
                return nextBtnState;
            }
            set
            {
                // The PropertyChanged delegate is passed in as it is at the time of the set,
                // together with the property name used by bindings.
                BindingHelper.SetProperty(ref nextBtnState, value, this.PropertyChanged, this, nameof(NextBtnState));
            }
        }

        /// <summary>
        /// Next画面への遷移状態を更新
        /// </summary>
        /// <param name="isEnableBtn">Nextボタンが有効かどうか</param>
        private void UpdateEnableNextBtn(bool isEnableBtn)
        {
            // Skips the setter when the value is already equal, so no redundant change
            // notification is requested.
            if (NextBtnState != isEnableBtn)
            {
                NextBtnState = isEnableBtn;
            }
        }

        /// <summary>
        /// Yesラジオボタンを選択したイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void RadioButton_Checked_Yes(object sender, RoutedEventArgs e)
        {
            // Both answers enable Next in the same way. This handler does not record which answer
            // was chosen.
            UpdateEnableNextBtn(true);
        }

        /// <summary>
        /// Noラジオボタンを選択したイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void RadioButton_Checked_No(object sender, RoutedEventArgs e)
        {
            UpdateEnableNextBtn(true);
        }

        /// <summary>
        /// ロードされたときのイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void WCKeyCheckView_Loaded(object sender, RoutedEventArgs e)
        {
            // Done in Loaded so the radio button is part of a live visual tree when focus is
            // requested.
            Keyboard.Focus(yesRadioButon);
        }
    }
}
