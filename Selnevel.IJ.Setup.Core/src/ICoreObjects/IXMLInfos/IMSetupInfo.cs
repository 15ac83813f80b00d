/*
 * Holds a list of setup steps, each a step number and a parameter, plus an animation URL and long
 * and short names.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {
    public interface IMSetupInfo {
        List<IStepInfo> StepList { get; set; }

        string AnimeURL { get; set; }
        string LongName { get; set; }
        string ShortName { get; set; }
    }
}
