namespace Selnevel.IJ.Common.ViewModel.Properties
{
    /// <summary>
    /// What going back does when it reaches a screen: stop there, or pass it by. Screens that
    /// only wait, search or download pass themselves by, since showing them again would redo
    /// their work. Names that callers use for the same behaviour share one value.
    /// </summary>
    public enum SkipBackState
    {
        /// <summary>Going back stops at this screen.</summary>
        Enabled = 1,

        /// <summary>Same as <see cref="Enabled"/>.</summary>
        Enable = Enabled,

        /// <summary>Same as <see cref="Enabled"/>.</summary>
        Show = Enabled,

        /// <summary>Going back stops at this screen, as by default.</summary>
        PreviousEnable = 2,

        /// <summary>Going back always passes this screen by.</summary>
        AlwaysSkip = 3,

        /// <summary>Same as <see cref="AlwaysSkip"/>.</summary>
        Skip = AlwaysSkip,

        /// <summary>Going back passes this screen by; it only checks the state left by the previous one.</summary>
        PreviousSkip = 4,

        /// <summary>Going back passes this screen by; it only shows the result of the screen before it.</summary>
        SameView = 5,
    }
}
