/*
 * Declares a contract exposing a read-only lookup from each ESPControlType value to a string.
 */
using System.Collections.Generic;
using System.Windows;

namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public interface IViewModelDictionaries
    {
        IReadOnlyDictionary<ESPControlType, string> ESPDefaultResouceDictionary
        {
            get;
        }
    }
}
