/*
 * Plain settable implementation of IParamSmartGsAction holding three strings, with no logic or
 * validation.
 */
using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;

namespace Selnevel.IJ.Setup.Core.CoreHandlers.IvecHandler
{
	public class ParamSmartGsAction : IParamSmartGsAction
	{
		public string PrinterStatusName { get; set; }

		public string SendParam { get; set; }

		public string CurrentSupportCode { get; set; }
	}
}
