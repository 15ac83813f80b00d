namespace Selnevel.IJ.ESetup.View.PopupViews
{
    using System.Diagnostics;
    using System.IO;
    using Selnevel.IJ.Common.View.Views;

    /// <summary>
    /// Processing popup: shown while moving on takes long; it offers nothing to press.
    /// </summary>
    public partial class ProcessingPopupView : DisposableViewBase
    {
        /// <summary>
        /// Initializes a new instance of the ProcessingPopupView class.
        /// </summary>
        public ProcessingPopupView()
        {
            this.InitializeComponent();

            // The same busy animation as the Wi-Fi popups, from Resources\GIF beside the executable.
            this.gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resources", "GIF", "SmallProcessing.gif");
        }
    }
}
