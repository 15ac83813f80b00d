using Selnevel.IJ.Setup.Core.CoreObjects.AppExecutes;
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;

namespace Selnevel.IJ.Setup.Core.Factories
{
    /// <summary>
    /// 各アプリの実行情報インスタンスの作成クラス
    /// </summary>
    internal static class AppExecuteInfoFactory
    {
        #region メソッド

        /// <summary>
        /// アプリケーション実行情報のオブジェクトを作成する。
        /// </summary>
        /// <returns>アプリケーション実行情報</returns>
        internal static IAppExecuteInfo CreateAppExecuteInfo()
            => AppExecuteInfo.CreateAppExecuteInfo();

        /// <summary>
        /// EIRアプリケーション情報のオブジェクトを作成する。
        /// </summary>
        /// <returns>EIRアプリケーション情報</returns>
        internal static IEIRExecuteInfo CreateEIRExecuteInfo()
            => EIRExecuteInfo.CreateEIRExecuteInfo();

        /// <summary>
        /// SetupHelperアプリケーション情報のオブジェクトを作成する。
        /// </summary>
        /// <returns>SetupHelperアプリケーション情報</returns>
        internal static INSPHExecuteInfo CreateNSPHExecuteInfo()
            => NSPHExecuteInfo.CreateNSPHExecuteInfo();
        #endregion //メソッド
    }
}
