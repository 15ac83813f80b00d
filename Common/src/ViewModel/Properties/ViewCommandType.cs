namespace Selnevel.IJ.Common.ViewModel.Properties
{
    /// <summary>
    /// Kind of a registered command, kept with the command in the activity history. Names that
    /// callers use for the same kind share one value.
    /// </summary>
    public enum ViewCommandType
    {
        /// <summary>Moves on to the next screen.</summary>
        Normal = 0,

        /// <summary>Same as <see cref="Normal"/>.</summary>
        NextStep = Normal,

        /// <summary>Same as <see cref="Normal"/>.</summary>
        GoToNextView = Normal,

        /// <summary>Moves on by itself, without the user.</summary>
        Navigate = 1,

        /// <summary>Run from code inside a screen's own path.</summary>
        Inner = 2,

        /// <summary>Cancel, help, web manual, error confirmation and the like.</summary>
        General = 3,

        /// <summary>Goes back one screen.</summary>
        Back = 4,

        /// <summary>Goes back to the first screen.</summary>
        BackToTop = 5,

        /// <summary>Shows a popup.</summary>
        Popup = 6,

        /// <summary>Same as <see cref="Popup"/>.</summary>
        ShowPopup = Popup,

        /// <summary>Same as <see cref="Popup"/>.</summary>
        ShowDialog = Popup,

        /// <summary>Closes a popup.</summary>
        ClosePopup = 7,

        /// <summary>Same as <see cref="ClosePopup"/>.</summary>
        CloseDialog = ClosePopup,

        /// <summary>Confirms a popup.</summary>
        PopupOk = 8,

        /// <summary>Opens a web page.</summary>
        OpenWeb = 9,

        /// <summary>Same as <see cref="OpenWeb"/>.</summary>
        OpenWebBrowser = OpenWeb,

        /// <summary>Same as <see cref="OpenWeb"/>.</summary>
        Web = OpenWeb,

        /// <summary>Opens the web manual.</summary>
        OpenWebManual = 10,

        /// <summary>Shows help.</summary>
        Help = 11,

        /// <summary>Ends the wizard.</summary>
        Exit = 12,

        /// <summary>The last screen's next step and what leads to the end.</summary>
        Finish = 13,

        /// <summary>Reboots the PC.</summary>
        Reboot = 14,

        /// <summary>Restarts from the window.</summary>
        RestartWindow = 15,

        /// <summary>Calls a service outside the wizard.</summary>
        ExternalService = 16,

        /// <summary>A command that takes long.</summary>
        TimeConsumingCommand = 17,

        /// <summary>Cancels the model-specific download.</summary>
        UniqueDL_Cancel = 18,

        /// <summary>Validates input.</summary>
        Validate = 19,

        /// <summary>Runs while the home button is disabled.</summary>
        HomeDisable = 20,

        /// <summary>Runs while the home and main buttons are disabled.</summary>
        HomeMainDisable = 21,

        /// <summary>What does not happen in the usual path, e.g. an authentication error.</summary>
        NotProcess = 22,
    }
}
