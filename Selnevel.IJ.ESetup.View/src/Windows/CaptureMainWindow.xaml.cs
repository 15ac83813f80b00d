/*
 * A main window variant that does page navigation itself. It builds the next view model by name
 * from the factory, resets the processing timer, removes any popup, disposes and clears the old
 * page content, installs the new view model, and then signals that navigation has finished. It
 * keeps the factory that it also passes to the base constructor, so that Navigate can create view
 * models.
 */
using System;

using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;

namespace Selnevel.IJ.ESetup.View.Windows
{
    /// <summary>
    /// キャプチャ用メインウィンドウ
    /// </summary>
    public class CaptureMainWindow : MainWindow
    {
        #region Field

        /// <summary>ViewModelのファクトリ</summary>
        private readonly IViewModelFactory viewModelFactory = null;

        #endregion Field

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="viewModelFactory">ViewModelのファクトリ</param>
        public CaptureMainWindow(IViewModelFactory viewModelFactory) : base(viewModelFactory)
        {
            this.viewModelFactory = viewModelFactory;
        }

        #endregion Constructor

        #region Public Method

        /// <summary>ViewModelに対応するエバレータを実行する</summary>
        /// <param name="nextViewModelName">遷移先のビューモデル名</param>
        public override void Navigate(string nextViewModelName)
        {
            // Empty and whitespace-only names are rejected as well as null, and all three raise
            // ArgumentNullException.
            if (string.IsNullOrWhiteSpace(nextViewModelName))
            {
                throw new ArgumentNullException("nextViewModelName");
            }

            // The view model is created before any teardown, so if the factory throws, the current
            // page, timer and popup are left untouched.
            var nextViewModel = this.viewModelFactory.CreateInstance(nextViewModelName);

            // 初期化
            this.ResetProcessingViewTimer(false);
            this.DisposeAndDeletePopup();

            this.RunOnUIThread(() =>
                {
                    // The old content is disposed only if it is an IViewModelBase, before it is
                    // cleared.
                    (this.PageContentBase.Content as IViewModelBase)?.Dispose();
                    // nullを入れることで後処理
                    this.PageContentBase.Content = null;
                });

            // The page slot is set to null in one UI call and to the new view model in a later
            // one, so the old content is already cleared when the new one is bound.
            this.RunOnUIThread(() =>
            {
                this.PageContentBase.Content = nextViewModel;
            });

            // 遷移完了イベント
            nextViewModel.OnNavigatedAsync();
        }

        #endregion Public Method
    }
}
