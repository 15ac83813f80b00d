/*
 * Names finished download steps, in order from XML download through module unzip.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum AppDLProcessStep
    {
        Empty = 0,
        FinishXMLDL = 1,
        FinishXMLParse = 2,
        FinishModuleDL = 3,
        FinishModuleUnZip = 4,
    }
}
