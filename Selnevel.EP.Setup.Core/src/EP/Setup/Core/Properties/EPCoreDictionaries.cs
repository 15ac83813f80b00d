using Selnevel.EP.Setup.Core.Factories;
using Selnevel.EP.Setup.Core.IDllWrappers;

namespace Selnevel.EP.Setup.Core.Properties
{
    /// <summary>
    /// The dictionaries the library is handed; it reads none of them yet, so the interface has no
    /// members.
    /// </summary>
    public interface IEPCoreDictionaries
    {
    }

    /// <summary>
    /// Static holder for the dictionaries. The caller sets it, and it stays null until then.
    /// </summary>
    public sealed class EPCoreDictionaries
    {
        public static IEPCoreDictionaries Dictionaries { get; set; }
    }
}
