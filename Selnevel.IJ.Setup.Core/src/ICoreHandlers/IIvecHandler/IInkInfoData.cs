/*
 * Declares the ink colour name, status and order properties that InkInfoData implements.
 */
namespace Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler
{
	public interface IInkInfoData
	{
		string InkColorName { get; set; }

		string InkStatus { get; set; }

		int InkOrder { get; set; }
	}
}
