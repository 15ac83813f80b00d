/*
 * Settable status record implementing IParamSmartGsStatus, holding flags, printer status, ink
 * entries, support parameters and processing counts, with no logic beyond defaults.
 */
using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.CoreHandlers.IvecHandler
{
	public class ParamSmartGsStatus : IParamSmartGsStatus
	{
		/// <summary>
		/// Lists start empty, not null, so callers can add entries directly.
		/// </summary>
		public ParamSmartGsStatus()
		{
			this.InkInfo = new List<IInkInfoData>();
			this.SupportParam = new List<string>();
		}

		public bool IsSmartGSSupport { get; set; }

		public bool IsInitialStatus { get; set; }

		public string PrinterStatus { get; set; }

		public List<IInkInfoData> InkInfo { get; set; }

		public List<string> SupportParam { get; set; }

		public string CurrentSupportCode { get; set; }

		public bool IsProcessingStatus { get; set; }

		public int ProcessingTotal { get; set; }

		public int ProcessingRemain { get; set; }

		public string ProcessingUnit { get; set; }
	}
}
