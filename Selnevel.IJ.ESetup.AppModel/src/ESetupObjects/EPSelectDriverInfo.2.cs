using System.Collections.Generic;
using Selnevel.IJ.ESetup.Core.ICoreObjects;

namespace Selnevel.IJ.ESetup.AppModel.ESetupObjects
{
    /// <summary>
    /// EPSelectDriverInfoクラス。
    /// </summary>
    public class EPSelectDriverInfo : IESelectDriverInfo
    {
        /// <summary>
        /// ダイアログ所見るかどうかを判定するフラグ。
        /// </summary>
        public bool IsShowDialog { get; set; }

        /// <summary>
        /// ランゲージID。
        /// </summary>
        public uint LangID { get; set; }

        /// <summary>
        /// ドライバーパス。
        /// </summary>
        public string DriverPath { get; set; }

        /// <summary>
        /// IPアドレス。
        /// </summary>
        public string IpAddress { get; set; }

        /// <summary>
        /// 選択したプリンター。
        /// </summary>
        public IList<int> SelectedPdlList { get; internal set; } = new List<int>();

        /// <summary>
        /// インストール済みプリンター。
        /// </summary>
        public IList<string> InstalledPrinterList { get; internal set; } = new List<string>();

        /// <summary>
        /// 規定プリンター。
        /// </summary>
        public int DefaultPdl { get; set; }

        /// <summary>
        /// デフォルトプリンター。
        /// </summary>
        public string DefaultPrinter { get; set; }

        /// <summary>
        /// Initializes a new instance of the EPSelectDriverInfo class.
        /// </summary>
        /// <param name="showDialog">ダイアログ所見るかどうかを判定するフラグ。</param>
        public EPSelectDriverInfo(bool showDialog)
        {
            // Numbers start at 0 and strings start empty rather than null; DefaultPrinter alone
            // stays null.
            this.IsShowDialog = showDialog;
            this.LangID = 0;
            this.DriverPath = string.Empty;
            this.IpAddress = string.Empty;
            this.DefaultPdl = 0;
        }
    }
}
