namespace Selnevel.IJ.Common.ViewModel.Properties
{
    /// <summary>
    /// How the window's exit button behaves on a screen. The window reads it from the screen's
    /// view model. Names that callers use for the same behaviour share one value.
    /// </summary>
    public enum ExitButtonState
    {
        /// <summary>Shown and usable: exits at once.</summary>
        Enabled = 1,

        /// <summary>Same as <see cref="Enabled"/>.</summary>
        Enable = Enabled,

        /// <summary>Same as <see cref="Enabled"/>.</summary>
        Show = Enabled,

        /// <summary>Same as <see cref="Enabled"/>.</summary>
        Display = Enabled,

        /// <summary>Not shown.</summary>
        Hide = 2,

        /// <summary>Shown; asks for confirmation before exiting.</summary>
        EnabledInvokeConfirmExit = 3,

        /// <summary>Shown; cancels the setup.</summary>
        SetupCancel = 4,

        /// <summary>Shown; closes the current step.</summary>
        CloseStep = 5,

        /// <summary>As the previous screen had it, enabled.</summary>
        PreviousEnable = 6,

        /// <summary>As the previous screen had it, disabled.</summary>
        PreviousDisable = 7,
    }
}
