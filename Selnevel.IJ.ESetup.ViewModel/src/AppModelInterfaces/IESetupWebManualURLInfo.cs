namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// タイプ指定のWEB取扱説明書URL情報の型
    /// </summary>
    public interface IESetupWebManualURLInfo<T> where T : struct
    {
        /// <summary>
        /// Web取説情報/プライバシーポリシー情報 表示タイプ情報
        /// </summary>
        T ManualType { get; }

        /// <summary>
        /// 取説URL
        /// </summary>
        string Url { get; }
    }
}
