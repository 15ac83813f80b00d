/*
 * Contract for opening a web page and for creating desktop, remote UI and Start menu shortcuts
 * from a URL path.
 */
namespace Selnevel.EP.Setup.Core.IUseCases
{
    public interface IEPAddonPreparationUseCase
    {
        void OpenEndWebsite(string url);
        void CreateDesktopShortcut(string urlPath, string fileName);
        void CreateRUIDesktopShortcut(string urlPath, string fileName);
        void CreateStartmenuShortcut(string urlPath, string folderName, string fileName);
    }
}
