/*
 * Shows the license agreement screen. At construction, the text is read from a per-language file
 * under the executable's Resources\EULA folder and published through EulaText. Agreeing moves to
 * the next screen. Disagreeing asks for confirmation in a message box and closes the window only
 * on Yes.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    using System;
    using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
    using Selnevel.IJ.ESetup.ViewModel.Properties;
    using System.IO;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;

    /// <summary>
    /// Eula View Model
    /// </summary>
    public class EulaViewModel : ESetupViewModelBase
    {
        #region Static Fields
        /// <summary>
        /// Built from the directory of the running process's main module: an executable in
        /// &lt;dir&gt; gives &lt;dir&gt;\Resources\EULA.
        /// </summary>
        private readonly string eulaFolder = Path.Combine(Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName), "Resources", "EULA");
        #endregion

        #region Fields
        private string eulaText;
        #endregion

        #region Constructors
        public EulaViewModel(object[] objectArgs) : base(objectArgs, ExitButtonState.Enable)
        {
            this.EulaText = this.GetEulaTextFromFile(this.eulaFolder);
            this.EsUseCase = ExtractAppUseCase<IESetupMyPreparationUseCase>();
            this.AgreeEULACommand = this.RegisterCommand(() =>
            {
                this.GoToNext();
            }, "AgreeEULACommand", ViewCommandType.Next);

            this.DisagreeEULACommand = this.RegisterCommand(() =>
            {
                // Any answer other than Yes leaves the user on this screen.
                if (this.ShowMessageBox(MessageBoxType.DisagreeEULA) == MessageBoxReturnType.Yes)
                {
                    this.CloseWindow();
                }
            }, "DisagreeEULACommand", ViewCommandType.Cancel);
        }
        #endregion

        #region Commands

        public CommandExecutor AgreeEULACommand { get; set; }
        public CommandExecutor DisagreeEULACommand { get; set; }

        #endregion Commands

        #region Properties
        public string EulaText
        {
            get
            {
                return this.eulaText;
            }

            set
            {
                this.SetViewStateProperty(ref this.eulaText, value);
            }
        }

        /// <summary>
        /// Gets the MyPreparation use case.
        /// </summary>
        /// <value>
        /// The MyPreparation use case.
        /// </value>
        protected IESetupMyPreparationUseCase EsUseCase { get; }
        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Gets the eula text from file.
        /// </summary>
        /// <param name="eulaFolder">Eula Folder</param>
        /// <returns>Eula Text</returns>
        internal string GetEulaTextFromFile(string eulaFolder)
        {
            var eulaText = string.Empty;
            // The file name is the culture ID plus .txt, so culture ID X reads <eulaFolder>\X.txt.
            var cultureID = CommonViewModelSettings.ExeLangCultureID;
            var eulaTextPath = Path.Combine(eulaFolder, $"{cultureID}.txt");
            // The file is read as UTF-16 little-endian, but a byte order mark in the file still
            // wins, because this StreamReader constructor detects one.
            var unicodeEncoding = System.Text.Encoding.GetEncoding("UTF-16");
            try
            {
                using (var sr = new StreamReader(eulaTextPath, unicodeEncoding))
                {
                    eulaText = sr.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                // A missing or unreadable file only writes its message to the console. eulaText
                // stays empty, so the screen shows no text instead of failing to build.
                Console.WriteLine(e.Message);
            }

            return eulaText;
        }
        #endregion Private Methods
    }
}
