/*
 * Builds the IAccessPoint records used by setup, either from a native AP search result or from
 * native AP info combined with an optional profile, NIC info and the adapter whose SSID is
 * compared. The two static CreateInstance methods are the entry points: the search-result one
 * throws on null and returns null for a set of rejected authentication values, and the other
 * returns null when the AP info is null. The two paths fill different properties. Only the search
 * path sets Encryption and SignalLevel, and only the AP-info path sets Rssi, Profile, ConnectNic
 * and IsConnected. Frequency is derived from Channel on every read.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using System;

namespace Selnevel.IJ.Setup.Core.CoreObjects
{
    /// <summary>
    /// アクセスポイント情報
    /// </summary>
    internal class AccessPoint : IAccessPoint
    {
        #region ネーティブ定数

        /// <summary>
        /// 暗号化なし(Encryption)
        /// </summary>
        private const int DOT11_CIPHER_NONE = 0;

        /// <summary>
        /// WPA(Authentication)
        /// </summary>
        private const int DOT11_AUTH_WPA = 3;

        /// <summary>
        /// WPAPSK(Authentication)
        /// </summary>
        private const int DOT11_AUTH_WPA_PSK = 4;

        /// <summary>
        /// WPA2(Authentication)
        /// </summary>
        private const int DOT11_AUTH_WPA2 = 6;

        /// <summary>
        /// WPA2PSK(Authentication)
        /// </summary>
        private const int DOT11_AUTH_WPA2_PSK = 7;

        /// <summary>
        /// WPA3(Authentication)
        /// </summary>
        private const int DOT11_AUTH_WPA3 = 8;

        /// <summary>
        /// WPA3SAE(Authentication)
        /// </summary>
        private const int DOT11_AUTH_WPA3_SAE = 9;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="apSearchInfo">SearchResult情報</param>
        public AccessPoint(ICnwidssSetupApSearchResultInfo apSearchInfo)
        {
            // Search-result path. Values are copied from the native record, Rssi, Profile and
            // ConnectNic keep their defaults, and ExistProfile stays false.
            this.Ssid = apSearchInfo.Dot11APSearchResultSsid;
            this.MacAddress = apSearchInfo.Dot11APSearchResultBssidStr;
            this.Channel = (uint)apSearchInfo.Dot11APSearchResultChannel;
            this.Encryption = apSearchInfo.Dot11APSearchResultEncryption;
            // The native number is cast straight to ApPassAuthentication without going through
            // ConvertToAuthentication, so the member chosen is the one whose value equals that
            // number.
            this.Authentication = (ApPassAuthentication)apSearchInfo.Dot11APSearchResultAuthentication;
            this.SignalLevel = apSearchInfo.Dot11APSearchResultSignalLevel;

        }

        /// <summary>
        /// AP-info path, reached through the four-argument CreateInstance. profileInfo, nicInfo and
        /// connectNic may each be null. Encryption and SignalLevel stay 0 here.
        /// </summary>
        public AccessPoint(ICnwidifApInfo apInfo, ICnwidssSetupProfileInfo profileInfo, ICnwidssSetupNicInfo nicInfo, INic connectNic)
        {
            this.Ssid = apInfo.SsidStr;
            this.MacAddress = apInfo.BssidStr;
            this.Channel = apInfo.Channel;
            this.Rssi = apInfo.Rssi;
            this.Profile = profileInfo;
            this.ExistProfile = (this.Profile != null);
            // The NIC info takes precedence over the profile. For example, nicInfo holding 7 gives
            // Wpa2Psk whatever the profile holds. When both are null, Authentication keeps the
            // enum's default value.
            if (nicInfo != null)
            {
                this.Authentication = ConvertToAuthentication(nicInfo.Dot11Authentication);
            }
            else if (this.ExistProfile)
            {
                this.Authentication = ConvertToAuthentication(profileInfo.Dot11Authentication);
            }
            this.ConnectNic = connectNic;
            // This is true only when an adapter was given, it reports itself connected, and its
            // SSID equals this SSID under case-sensitive ordinal string comparison. Nic sets
            // ConnectSsid only while connected, so a disconnected Nic never matches.
            this.IsConnected = (connectNic != null && connectNic.IsConnected && connectNic?.ConnectSsid == this.Ssid);
        }
        #endregion

        #region 公開メソッド

        #region IAccessPoint実装
        /// <summary>
        /// SSID ネットワーク名に相当。
        /// </summary>
        public string Ssid { get; }

        /// <summary>
        /// MacAddress
        /// </summary>
        public string MacAddress { get; }

        /// <summary>
        /// 接続中か
        /// </summary>
        public bool IsConnected { get; set; }


        /// <summary>
        /// 認証方式
        /// </summary>
        public ApPassAuthentication Authentication { get; }

        /// <summary>
        /// 受信信号強度
        /// </summary>
        public int SignalLevel { get; }

        /// <summary>
        /// チャンネル番号
        /// </summary>
        public uint Channel { get; }

        /// <summary>
        /// 受信電力
        /// </summary>
        public int Rssi { get; }

        /// <summary>
        /// チャンネル番号からの2.4/5GHz類推。
        /// </summary>
        public WifiFrequencyBand Frequency
        {
            // The value is not stored but recomputed from Channel on each read, so it cannot drift
            // from Channel.
            get
            {
                return ConvertChannelToFrequency(this.Channel);
            }
        }

        /// <summary>
        /// プロファイル有無
        /// </summary>
        public bool ExistProfile { get; }


        /// <summary>
        /// プロファイル情報
        /// </summary>
        public ICnwidssSetupProfileInfo Profile { get; }

        /// <summary>
        /// SSID同期しているWifiアダプター
        /// </summary>
        public INic ConnectNic { get; }

        /// <summary>
        /// 暗号化方式
        /// </summary>
        public int Encryption { get; }




        /// <summary>
        /// ユーザーが入力したパスワード
        /// </summary>
        public string EnteredPassword { get; set; }

        /// <summary>
        /// Produces Ssid:MacAddress:Channel:Authentication, with the enum shown by member name. For
        /// example, channel 6 with Wpa2Psk ends in ":6:Wpa2Psk".
        /// </summary>
        public override string ToString() => $"{this.Ssid}:{this.MacAddress}:{this.Channel}:{this.Authentication}";

        #endregion

        #region static


        /// <summary>
        /// インスタンス生成
        /// </summary>
        /// <param name="apSearchInfo">SearchResult情報[入力][非null]</param>
        /// <returns>インスタンス。<paramref name="apSearchInfo"/>のAuthenticationが認証未対応方式の場合はnull。</returns>
        internal static IAccessPoint CreateInstance(ICnwidssSetupApSearchResultInfo apSearchInfo)
        {
            // Here a null search result is an error, unlike the other overload, which returns
            // null.
            if (apSearchInfo == null)
            {
                throw new ArgumentNullException(nameof(apSearchInfo));
            }
            // Native values 0, 1, 2, 4, 5 and 12 yield null so the caller can drop that entry.
            // Every other value produces an instance.
            switch (apSearchInfo.Dot11APSearchResultAuthentication)
            {
                case 0:
                case 1:
                case 2:
                case 4:
                case 5:
                case 12:
                    return null;
                default:
                    return new AccessPoint(apSearchInfo);
            }
        }


        /// <summary>
        /// インスタンス生成
        /// </summary>
        /// <param name="apInfo">ネイティブAP情報[入力][非null]</param>
        /// <param name="profileInfo">ネイティブプロファイル情報[入力][null可]</param>
        /// <param name="nicInfo">ネイティブNIC情報[入力][null可]</param>
        /// <param name="connectNic">SSID同期しているWifiアダプター</param>
        /// <returns>インスタンス</returns>
        internal static IAccessPoint CreateInstance(ICnwidifApInfo apInfo, ICnwidssSetupProfileInfo profileInfo, ICnwidssSetupNicInfo nicInfo, INic connectNic)
        {
            // A null AP info yields null instead of an exception, so callers must check the
            // result.
            if (apInfo != null)
            {
                return new AccessPoint(apInfo, profileInfo, nicInfo, connectNic);
            }
            return null;
        }

        #endregion

        #region private
        /// <remarks>
        /// <para>規約。</para>
        /// <para>チャンネル14は対応無とした。</para>
        /// <para>2.4GHz帯 2412MHz  ch1～2483.5MHz ch14まで</para>
        /// <para>(okwave、幻の5GHz斜めチャンネルについて調べてみた_2017年03月10日  http://okwave.jp/qa/q9214665.html)</para>
        /// <para>5GHz帯 5180MHz  ch36 ～ 5825MHz  ch165まで</para>
        /// <para>(デジタルサイネージジャパンガイド_代表的なチャンネル・周波数  http://www.digi-signage.com/wifi/channels-and-frequencies.php)</para>
        /// </remarks>
        /// <summary>
        /// 周波数帯変換
        /// </summary>
        /// <param name="channel">チャンネル</param>
        /// <returns>周波数帯を返します。</returns>
        private WifiFrequencyBand ConvertChannelToFrequency(uint channel)
        {
            // Both ranges are inclusive. Channel 6 gives _24GHz, 36 or 165 give _5GHz, and 0 or 20
            // fall outside both ranges and give Empty.
            if (channel >= 1 && channel <= 14)
            {
                return WifiFrequencyBand._24GHz;
            }
            else if (channel >= 36 && channel <= 165)
            {
                return WifiFrequencyBand._5GHz;
            }
            return WifiFrequencyBand.Empty;
        }



        #endregion
        #endregion




        /// <remarks>
        /// WindowsAPI文書と差異があり。。。
        /// Windows7 64ビット_Windows SDK for Windows 7 and .NET Framework 4_https://www.microsoft.com/ja-jp/download/details.aspx?id=3138
        /// Windows8.1_Microsoft Windows SDK for Windows 8.1_https://www.microsoft.com/ja-jp/download/confirmation.aspx?id=41151
        /// </remarks>
        /// <summary>
        /// 認証方式_ネイティブ情報→呼び出し元情報
        /// </summary>
        /// <param name="dot11Authentication">認証方式情報</param>
        /// <returns>認証方式を返します。</returns>
        private ApPassAuthentication ConvertToAuthentication(int dot11Authentication)
        {
            // Maps the native number from NIC or profile info: 3 to WpaEap, 4 to WpaPsk, 6 to
            // Wpa2Eap, 7 to Wpa2Psk, 9 to Wpa3Sae and 0 to None. The value 8 and every unlisted
            // value, such as 1 or 5, give Unknown, so callers cannot tell them apart.
            switch (dot11Authentication)
            {
                case DOT11_AUTH_WPA:
                    return ApPassAuthentication.WpaEap;
                case DOT11_AUTH_WPA_PSK:
                    return ApPassAuthentication.WpaPsk;
                case DOT11_AUTH_WPA2:
                    return ApPassAuthentication.Wpa2Eap;
                case DOT11_AUTH_WPA2_PSK:
                    return ApPassAuthentication.Wpa2Psk;
                case DOT11_AUTH_WPA3:
                    return ApPassAuthentication.Unknown;
                case DOT11_AUTH_WPA3_SAE:
                    return ApPassAuthentication.Wpa3Sae;
                case DOT11_CIPHER_NONE:
                    return ApPassAuthentication.None;
                default:
                    return ApPassAuthentication.Unknown;
            }
        }
    }
}
