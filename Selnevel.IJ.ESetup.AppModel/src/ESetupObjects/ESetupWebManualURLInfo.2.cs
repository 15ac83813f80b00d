using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.ESetup.AppModel.ESetupObjects
{
    /// <summary>
    /// ESetup WebマニュアルURLを保存するためのクラス。
    /// </summary>
    /// <typeparam name="T">マニュアルタイプ。</typeparam>
    public class ESetupWebManualURLInfo<T> : IESetupWebManualURLInfo<T>
        where T : struct
    {
        /// <summary>
        /// Initializes a new instance of the ESetupWebManualURLInfo class.
        /// </summary>
        /// <param name="manualType">マニュアルタイプ。</param>
        /// <param name="url">URL。</param>
        public ESetupWebManualURLInfo(T manualType, string url)
        {
            // Both values are fixed at construction; the URL is not checked and may be null or
            // empty.
            this.ManualType = manualType;
            this.Url = url;
        }

        /// <inheritdoc/>
        public T ManualType { get; }

        /// <inheritdoc/>
        public string Url { get; }
    }
}
