using Selnevel.IJ.Setup.Core.ICoreObjects;

namespace Selnevel.IJ.Setup.Core.CoreObjects
{
    /// <summary>
    /// Ivec送信クラスの情報格納クラスです
    /// </summary>
    public class IvecSettingInfo : IIvecSettingInfo
    {
        /// <summary>
        /// PU2のIvecプロパティ
        /// </summary>
        public IPrinterCommInfo PU2IvecSettingInfo { get; set; }

        /// <summary>
        /// PU3のIvecプロパティ
        /// </summary>
        public IPrinterCommInfo PU3IvecSettingInfo { get; set; }
    }
}
