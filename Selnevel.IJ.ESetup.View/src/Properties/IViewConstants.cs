namespace Selnevel.IJ.ESetup.View.Properties
{
    /// <summary>
    /// View定数クラス
    /// </summary>
    public interface IViewConstants
    {
        #region Property

        /// <summary>
        /// Notify遷移処理開始時間
        /// </summary>
        int NotifyNavigateProcessingStartTime { get; }

        /// <summary>
        /// Notify遷移処理実行間隔
        /// </summary>
        int NotifyNavigateProcessingTimespan { get; }
        
        /// <summary>
        /// 大電波時アイコンのパス
        /// </summary>
        string HIGH_SIGNAL_LEVEL_IMAGE
        {
            // The three signal icon paths are picked by signal strength, high, middle and low.
            get;
        }
        /// <summary>
        /// 中電波時アイコンのパス
        /// </summary>
        string MIDDLE_SIGNAL_LEVEL_IMAGE
        {
            get;
        }

        /// <summary>
        /// 小電波時アイコンのパス
        /// </summary>
        string LOW_SIGNAL_LEVEL_IMAGE
        {
            get;
        }
        #endregion
    }
}
