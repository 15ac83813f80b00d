using System;
using System.Windows.Controls;

namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// Base of the popup views: the main window disposes a popup when it removes it.
    /// </summary>
    public abstract class DisposableViewBase : UserControl, IDisposable
    {
        private bool isDisposed;

        /// <summary>
        /// Releases what the view holds, once.
        /// </summary>
        public void Dispose()
        {
            if (this.isDisposed)
            {
                return;
            }

            this.isDisposed = true;
            this.DisposeManagedResources();
            this.DisposeUnmanagedResources();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the managed resources of the view; nothing by default.
        /// </summary>
        protected virtual void DisposeManagedResources()
        {
        }

        /// <summary>
        /// Releases the unmanaged resources of the view; nothing by default.
        /// </summary>
        protected virtual void DisposeUnmanagedResources()
        {
        }
    }
}
