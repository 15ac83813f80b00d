/*
 * Says whether CLS induction can run: Executable, NotExecutable or Indeterminant; Empty is 0.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum CLSInductionResult
    {
        Empty,
        Executable,
        Indeterminant,
        NotExecutable,
    }
}
