/*
 * Runs the licence agreement screen. The constructor loads the agreement text for the current UI
 * culture from a UTF-16 file in the Resources\EULA folder next to the running executable. Agreeing
 * moves to the next screen. Disagreeing asks for confirmation and closes the wizard only on Yes. A
 * missing or unreadable file leaves the text empty rather than failing the screen.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
  /// <summary>
  /// The ViewModel for Eula View.
  /// </summary>
  public class EulaViewModel : ESetupViewModelBase
  {
    /// <summary>
    /// Eula object's details.
    /// </summary>
    private string eulaText;

    /// <summary>
    /// EULA file folder
    /// </summary>
    private readonly string eulaFolder = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resources", "EULA");

    /// <summary>
    /// The UseCase for Model.
    /// </summary>
    protected IESetupMyPreparationUseCase EsUseCase { get; }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="objectArgs">The Arguments of Eula View.</param>
    public EulaViewModel(object[] objectArgs)
        : base(objectArgs, ExitButtonState.EnabledInvokeConfirmExit, ViewModelLogInfo.GetSrcFilePathFromThisMethodInSrcPath(ViewModelLogInfo.GetThisMethod()))
    {
      // Load Eula file data.
      this.EulaText = GetEulaTextFromFile(this.eulaFolder);

      // The text is loaded before the use case is extracted, and the file read does not depend on
      // it.
      this.EsUseCase = this.ExtractAppUseCase<IESetupMyPreparationUseCase>();

      // Register Commands

      /*
       * Returns the next View.
       * To Next View, but not open Location Service denied popup in NWSetup because eSetup use folder name selecting.
       */
      this.AgreeEULACommand = this.RegisterCommand(new Action(
        () =>
      {
        // This navigates without any pre-next check.
        this.GoToNext();
      }),
      nameof(AgreeEULACommand), ViewCommandType.Navigate);

      this.DisagreeEULACommand = this.RegisterCommand(new Action(
        () =>
      {
        // Any answer other than Yes keeps the wizard open on this screen.
        if (this.ShowMessageBox(MessageBoxType.DisagreeEULA) == MessageBoxReturnType.Yes)
        {
          this.CloseWindow();
        }
      }),
      nameof(DisagreeEULACommand), ViewCommandType.Popup);
    }

    /// <summary>
    /// Gets EulaText.
    /// </summary>
    public string EulaText
    {
      get { return this.eulaText; }
      set { this.SetViewStateProperty(ref this.eulaText, value); }
    }

    /// <summary>
    /// The CommandExecutor when the user is agree with Eula text.
    /// </summary>
    public CommandExecutor AgreeEULACommand { get; set; }

    /// <summary>
    /// The CommandExecutor when the user is not agree with Eula text.
    /// </summary>
    public CommandExecutor DisagreeEULACommand { get; set; }

    /// <summary>
    /// Read a file of eula.
    /// </summary>
    /// <param name="eulaFolder">A folder of eula.</param>
    /// <returns>
    /// An text of eula on success or An empty text on failure because an exception was occurred.
    /// </returns>
    internal string GetEulaTextFromFile(string eulaFolder)
    {
      // The text stays empty unless the whole file is read successfully.
      var textExpandToUI = string.Empty;
      var countryCulture = CommonViewModelSettings.ExeLangCultureID;
      // The file name is the culture ID plus ".txt". For example, an ID of en-US gives
      // Resources\EULA\en-US.txt.
      var eulaFileName = String.Format("{0}.txt", countryCulture);
      var eulaFile = Path.Combine(eulaFolder, eulaFileName);
      try
      {
        // This StreamReader constructor also detects byte order marks, so a BOM in the file can
        // override the UTF-16 little-endian default.
        using (var eulaStream = new StreamReader(eulaFile, Encoding.GetEncoding("UTF-16")))
        {
          textExpandToUI = eulaStream.ReadToEnd();
        }
      }
      catch (Exception eulaException)
      {
        // The exception is only written to the console, and the caller gets an empty string to
        // display.
        Console.WriteLine(eulaException.Message);
      }

      return textExpandToUI;
    }
  }
}
