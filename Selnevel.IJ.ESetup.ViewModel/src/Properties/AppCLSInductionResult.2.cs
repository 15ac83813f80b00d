/*
 * Empty is the zero default and is distinct from the three outcomes below.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum AppCLSInductionResult
    {
        Empty = 0,

        // CLS誘導 成功
        Executable,

        // CLS誘導可否が判別できない（＝レスポンスの内容が正しくなかった場合）
        Indeterminant,

        // CLS誘導 失敗
        NotExecutable
    }
}
