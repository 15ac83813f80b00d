/*
 * Outcomes of the CLS guidance check; Empty, value 0, is the default.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    /// <summary>
    /// CLS誘導判定結果
    /// </summary>
    public enum AppCLSInductionResult
    {
        /// <summary>
        /// Returned by the two IsInductionToCLS methods of IESetupConnectionUseCase.
        /// </summary>
        Empty,
        /// <summary>
        /// CLS可(周辺機器の場合あり)
        /// </summary>
        Executable,
        /// <summary>
        /// 不明　ネットワーク機器の場合あり
        /// </summary>
        Indeterminant,
        /// <summary>
        /// CLS不可
        /// </summary>
        NotExecutable
    }
}
