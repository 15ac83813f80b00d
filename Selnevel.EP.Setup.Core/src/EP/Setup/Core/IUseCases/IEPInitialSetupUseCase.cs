using System.Collections.Generic;

namespace Selnevel.EP.Setup.Core.IUseCases
{
    /// <summary>
    /// Reads a printer's print languages and operation-panel units for initial setup.
    /// </summary>
    public interface IEPInitialSetupUseCase
    {
        bool Initialize(string printerIP, bool isIPv4Printer);
        string GetDefaultPdl();
        List<string> GetSupportDescriptionList();
        List<string> GetSupportPdlList();
        List<string> GetUnitTypeList();
    }
}
