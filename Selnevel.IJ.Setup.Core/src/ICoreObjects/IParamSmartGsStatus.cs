/*
 * Declares the status fields implemented by ParamSmartGsStatus: support and state flags, printer
 * status, ink entries, support parameters, and processing total and remaining counts with a unit.
 */
using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;

namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
	public interface IParamSmartGsStatus
	{
		bool IsSmartGSSupport { get; set; }

		bool IsInitialStatus { get; set; }

		string PrinterStatus { get; set; }

		List<IInkInfoData> InkInfo { get; set; }

		List<string> SupportParam { get; set; }

		string CurrentSupportCode { get; set; }

		bool IsProcessingStatus { get; set; }

		int ProcessingTotal { get; set; }

		int ProcessingRemain { get; set; }

		string ProcessingUnit { get; set; }
	}
}
