/*
 * Holds a sequence of scenes for one status name. The scene getters are read-only, so callers can
 * move between scenes only through the next, back and reset methods.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData {
    public interface IScenesData {
        string StatusName { get; set; }
        IViewData DefaultScene { get; }
        IViewData CurrentScene { get; }
        int SceneCount { get; }

        void GoToNextScene();

        void BackToPreviousScene();

        void ResetIndex();
    }
}
