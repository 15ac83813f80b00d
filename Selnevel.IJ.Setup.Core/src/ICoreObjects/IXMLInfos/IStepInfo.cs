/*
 * One setup step: its number and its parameter, both kept as strings.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {
    public interface IStepInfo {
        string StepNumber { get; set; }
        string Parameter { get; set; }
    }
}
