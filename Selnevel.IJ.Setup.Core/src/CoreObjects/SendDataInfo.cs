using Selnevel.IJ.Setup.Core.ICoreObjects;
using System;

namespace Selnevel.IJ.Setup.Core.CoreObjects
{
    /// <summary>
    /// セットアップ情報
    /// </summary>
    class SendDataInfo : ISendDataInfo
    {

        #region 提供元からData へのバインディング

        /// <summary>
        /// 利用規約選択肢表示用バージョン
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 14歳以上確認
        /// </summary>
        public bool? IsVerifyAgeOver14 { get; set; }

        /// <summary>
        /// サービス利用許諾
        /// </summary>
        public bool IsAgreeService { get; set; }

        /// <summary>
        /// 解析用情報送信
        /// </summary>
        public bool IsAgreeAnalysis { get; set; }
        #endregion



        #region DataからALMへのバインディング

        /// <summary>
        /// 「インストールしたアプリケーションソフト種類・GlobalAction情報送信」許諾
        /// </summary>
        public bool IsAgreeSendGAforInstalledApps { get { return IsAgreeAnalysis; } }

        /// <summary>
        /// 「アプリケーションソフトアップデート機能情報送信」許諾
        /// </summary>
        public bool IsAgreeSendALM { get { return IsAgreeAnalysis; } }


        #endregion



        /// <summary>
        /// 「サービス利用許諾」と「解析用情報送信」をどちらも同意したか
        /// </summary>
        public bool IsAgreeServiceAndAnalysis { get { return IsAgreeAnalysis && IsAgreeService; } }


        /// <summary>
        /// ALMライブラリパス
        /// </summary>
        public string AlmLibPath { get; set; }

    }
}
