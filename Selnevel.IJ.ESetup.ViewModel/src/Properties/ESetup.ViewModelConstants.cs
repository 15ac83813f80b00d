namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    /// <summary>
    /// ESetup固有のデフォルト設定です。
    /// </summary>
    public static class ViewModelConstants
    {
        /// <summary>
        /// 設定のファサードです。
        /// </summary>
        public static IViewModelConstants Constants { set; get; }

        /// <summary>
        /// 「-」の文言を取得します。
        /// </summary>
        public static string NoItemString => Constants?.NoItemString ?? "-";

        /// <summary>
        /// 「****」の文言を取得します。
        /// </summary>
        public static string Upper4ofSerial => Constants?.Upper4ofSerial ?? "****";
    }
}
