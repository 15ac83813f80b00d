/*
 * Supplies a read-only map from ESP controls to their default resource text, which callers cannot
 * change through this interface.
 */
using System.Collections.Generic;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public interface IViewModelDictionaries
    {
        IReadOnlyDictionary<ESPControlType, string> ESPDefaultResouceDictionary { get; }
    }
}
