/*
 * Declares three settable strings that ParamSmartGsAction implements, with no behaviour attached.
 */
namespace Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler
{
	public interface IParamSmartGsAction
	{
		string PrinterStatusName { get; set; }

		string SendParam { get; set; }

		string CurrentSupportCode { get; set; }
	}
}
