using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Core.Factories
{
    /// <summary>
    /// AccessPointオブジェクトの領域を作成するクラスです
    /// </summary>
    class AccessPointFactory
    {
        /// <summary>
        /// アクセスポイント情報のオブジェクトを作成する。
        /// </summary>
        /// <param name="apInfo">アクセスポイント情報</param>
        /// <param name="profileInfo">プロファイル情報</param>
        /// <param name="nicInfo">NIC情報</param>
        /// <param name="connectNic">接続中NIC</param>
        /// <returns>アクセスポイント情報のオブジェクト</returns>
        internal static IAccessPoint CreateAccessPoint(ICnwidifApInfo apInfo, ICnwidssSetupProfileInfo profileInfo, ICnwidssSetupNicInfo nicInfo, INic connectNic)
            => AccessPoint.CreateInstance(apInfo, profileInfo, nicInfo, connectNic);

        /// <summary>
        /// アクセスポイント情報のオブジェクトを作成する。
        /// </summary>
        /// <param name="apSearchInfo">アクセスポイント検索情報</param>
        /// <returns>アクセスポイント情報のオブジェクト</returns>
        internal static IAccessPoint CreateAccessPoint(ICnwidssSetupApSearchResultInfo apSearchInfo)
            => AccessPoint.CreateInstance(apSearchInfo);
    }
}
