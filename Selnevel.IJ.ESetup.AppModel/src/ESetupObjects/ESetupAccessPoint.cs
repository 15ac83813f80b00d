/*
 * Wraps an IAccessPoint for the ESetup screens, copying its SSID, MAC address and signal level
 * once in the constructor and turning its authentication type and signal level into the display
 * enums ApPassAuth and RadioAntennaLevel. A password is kept in a local field and is also written
 * through to the wrapped access point, so both hold the same value. GetAccessPoint hands back the
 * wrapped object itself, so later steps can work with it.
 */
using System;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.ESetup.AppModel.ESetupObjects
{
    /// <summary>
    /// ESetup用アクセスポイントオブジェクトです。
    /// </summary>
    public class ESetupAccessPoint : IESetupAccessPoint
    {
        /// <summary>
        /// Setup用アクセスポイントを取得します。
        /// </summary>
        private readonly IAccessPoint accessPoint = null;

        /// <summary>
        /// 入力パスワード。
        /// </summary>
        private string enteredPassword = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="ESetupAccessPoint"/> class.
        /// </summary>
        /// <param name="accessPoint">Setup用アクセスポイントを指定します。</param>
        public ESetupAccessPoint(IAccessPoint accessPoint)
        {
            // Rejects null before any of the reads below, which would otherwise throw
            // NullReferenceException instead of naming the argument.
            this.accessPoint = accessPoint ?? throw new ArgumentNullException(nameof(accessPoint));

            // The get-only properties are snapshots taken here, so later changes on the wrapped
            // access point do not show through them.
            this.Ssid = this.accessPoint.Ssid;
            this.MacAddress = this.accessPoint.MacAddress;
            this.Authentication = this.ConvertToAuthentication(this.accessPoint.Authentication);
            this.SignalLevel = this.accessPoint.SignalLevel;
            // Uses SignalLevel, so SignalLevel must be assigned before this line; moving it
            // earlier would convert the default 0.
            this.AntennaLevel = this.ConvertToAntennaLevel(this.SignalLevel);
        }

        /// <inheritdoc/>
        public string Ssid { get; }

        /// <inheritdoc/>
        public string MacAddress { get; }

        /// <inheritdoc/>
        public ApPassAuth Authentication { get; }

        /// <inheritdoc/>
        public int SignalLevel { get; }

        /// <inheritdoc/>
        public RadioAntennaLevel AntennaLevel { get; }

        /// <inheritdoc/>
        public string EnteredPassword
        {
            get
            {
                // Returns the local copy only; the value on the wrapped access point is not read
                // back.
                return this.enteredPassword;
            }
            set
            {
                this.enteredPassword = value;
                // Writing the same value to the wrapped access point keeps the two in step; the
                // local copy alone would not reach that object.
                this.accessPoint.EnteredPassword = value;
            }
        }

        /// <inheritdoc/>
        public object GetAccessPoint()
        {
            // Returned as object, so callers must cast it back to IAccessPoint.
            return this.accessPoint;
        }

        /// <summary>
        /// アクセスポイントの認証情報を、ESetup表示用のアクセスポイントの認証情報に変換します。
        /// </summary>
        /// <param name="authentication">アクセスポイントの認証情報。</param>
        /// <returns>ESetup表示用のアクセスポイントの認証情報。</returns>
        private ApPassAuth ConvertToAuthentication(ApPassAuthentication authentication)
        {
            // 無線LAN接続の情報表示で使用する認証情報
            switch (authentication)
            {
                case ApPassAuthentication.None:
                    return ApPassAuth.None;
                // The three WPA and WPA2 personal variants all show as WpaWpa2.
                case ApPassAuthentication.WpaPsk:
                case ApPassAuthentication.WpaWpa2mixPsk:
                case ApPassAuthentication.Wpa2Psk:
                    return ApPassAuth.WpaWpa2;
                // WPA3 SAE and WPA2/WPA3 mixed both show as Wpa2Wpa3.
                case ApPassAuthentication.Wpa3Sae:
                case ApPassAuthentication.Wpa2Wpa3mixPsk:
                    return ApPassAuth.Wpa2Wpa3;
                default:
                    // Any value not listed above, including values added to the enum later, falls
                    // back to Wep.
                    return ApPassAuth.Wep;
            }
        }

        /// <summary>
        /// 電波強度の数値からビューモデル及びビューに渡す電波強度を判定します。
        /// </summary>
        /// <param name="radioIntensity">電波強度。</param>
        /// <returns>アンテナ強度。</returns>
        private RadioAntennaLevel ConvertToAntennaLevel(int radioIntensity)
        {
            // Low is inclusive and High is exclusive: a level equal to RadioAntennaLevelLow gives
            // Low, one equal to RadioAntennaLevelHigh gives Middle, and only values above it give
            // High.
            if (radioIntensity <= ViewModelSettings.RadioAntennaLevelLow)
            {
                return RadioAntennaLevel.Low;
            }
            else if (radioIntensity > ViewModelSettings.RadioAntennaLevelHigh)
            {
                return RadioAntennaLevel.High;
            }

            return RadioAntennaLevel.Middle;
        }
    }
}
