/*
 * The window of capture mode: lists the screens, popups and message boxes by screen ID and shows
 * the one double-clicked, in the chosen language, so that each can be captured without running
 * the setup flow. Screens are shown in the views' CaptureMainWindow; their view models are
 * created by name with no use case and no route navigator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Selnevel.IJ.Common.ViewModel.Factories;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.View.MessageBox;
using Selnevel.IJ.ESetup.View.Windows;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels;

namespace Selnevel.IJ.ESetup.View
{
    /// <summary>
    /// キャプチャモードウィンドウ
    /// </summary>
    public partial class CaptureModeWindow : Window
    {
        #region Field

        /// <summary>Called with the LCID each time a language is chosen.</summary>
        private readonly Action<int> onLanguageChosen;

        /// <summary>Creates the screens' view models by name.</summary>
        private readonly ViewModelFactory viewModelFactory;

        /// <summary>The window the screens are shown in, while open.</summary>
        private CaptureMainWindow captureMainWindow;

        #endregion Field

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="viewModelNameScreenIdDictionary">View model class name to screen ID.</param>
        /// <param name="popupScreenIdDictionary">Popup type to screen ID.</param>
        /// <param name="messageBoxScreenIdDictionary">Message box type to screen ID.</param>
        /// <param name="onLanguageChosen">Called with the LCID each time a language is chosen.</param>
        public CaptureModeWindow(
            IReadOnlyDictionary<string, string> viewModelNameScreenIdDictionary,
            IReadOnlyDictionary<object, string> popupScreenIdDictionary,
            IReadOnlyDictionary<object, string> messageBoxScreenIdDictionary,
            Action<int> onLanguageChosen)
        {
            this.InitializeComponent();
            this.onLanguageChosen = onLanguageChosen;

            // Every listed screen with no route navigator: capture shows screens, it moves nowhere.
            var viewModelTypes = typeof(ESetupViewModelBase).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && viewModelNameScreenIdDictionary.ContainsKey(t.Name))
                .ToDictionary(t => t, t => (Type)null);
            this.viewModelFactory = new ViewModelFactory(viewModelTypes, null, null);

            this.languageComboBox.ItemsSource = AppModelDictionaries.EPISOAndLCIDCorrespondenceDictionary;
            this.screenListBox.ItemsSource = viewModelNameScreenIdDictionary.OrderBy(x => x.Value, StringComparer.Ordinal).ToList();
            this.popupListBox.ItemsSource = popupScreenIdDictionary.OrderBy(x => x.Value, StringComparer.Ordinal).ToList();
            this.messageBoxListBox.ItemsSource = messageBoxScreenIdDictionary.OrderBy(x => x.Value, StringComparer.Ordinal).ToList();

            this.Closed += (sender, e) =>
            {
                this.captureMainWindow?.Close();
                this.viewModelFactory.Cleanup();
            };
        }

        #endregion Constructor

        #region Private Method

        private void LanguageComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.languageComboBox.SelectedItem is KeyValuePair<string, string> language && int.TryParse(language.Key, out int lcid))
            {
                this.onLanguageChosen?.Invoke(lcid);
                this.statusText.Text = "Language: " + lcid;
            }
        }

        private void ScreenListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!(this.screenListBox.SelectedItem is KeyValuePair<string, string> screen))
            {
                return;
            }

            this.Run(() =>
            {
                if (this.captureMainWindow == null)
                {
                    this.captureMainWindow = new CaptureMainWindow(this.viewModelFactory);
                    this.captureMainWindow.Closed += (s, args) => this.captureMainWindow = null;
                    this.captureMainWindow.Show();
                }

                this.captureMainWindow.Title = screen.Value + " " + screen.Key;
                this.captureMainWindow.Navigate(screen.Key);
            });
        }

        private void PopupListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!(this.popupListBox.SelectedItem is KeyValuePair<object, string> popup) || !(popup.Key is PopupType popupType))
            {
                return;
            }

            // A popup binds to the screen beneath it, so one must be shown first.
            if (this.captureMainWindow == null)
            {
                this.statusText.Text = "Show a screen first.";
                return;
            }

            this.Run(() => this.captureMainWindow.ShowPopupDialog(popupType));
        }

        private void MessageBoxListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.messageBoxListBox.SelectedItem is KeyValuePair<object, string> messageBox && messageBox.Key is MessageBoxType messageBoxType)
            {
                this.Run(() => ESetupMessageBox.Show(messageBoxType, null, this));
            }
        }

        // A screen whose view model needs a use case it was not given fails to show; capture
        // goes on with the next one.
        private void Run(Action action)
        {
            try
            {
                this.statusText.Text = string.Empty;
                action();
            }
            catch (Exception ex)
            {
                this.statusText.Text = ex.GetType().Name + ": " + ex.Message;
            }
        }

        #endregion Private Method
    }
}
