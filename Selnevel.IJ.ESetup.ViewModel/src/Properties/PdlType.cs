/*
 * Page description languages used by GetSupportPdl and SetSelectPdl; PDL_NONE is the zero default.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum PdlType
    {
        PDL_NONE = 0,
        PDL_PCL5,
        PDL_PS3,
        PDL_PCL6,
        PDL_UFRII,
        PDL_UFRIILT,
        PDL_CARPS2,
        PDL_LIPSLX
    }
}
