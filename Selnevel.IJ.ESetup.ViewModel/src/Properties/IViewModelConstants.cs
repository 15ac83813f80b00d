/*
 * Read-only string constants that view models get through an interface rather than as literals.
 */
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public interface IViewModelConstants
    {
        string NoItemString { get; }
        
        /// <summary>
        /// シリアル4文字
        /// </summary>
        string Upper4ofSerial { get; }
    }
}
