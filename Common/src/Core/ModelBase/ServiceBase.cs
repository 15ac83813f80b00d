using System.Collections.Generic;

namespace Selnevel.IJ.Common.Core.ModelBase
{
    /// <summary>
    /// Base of the core services. A service is created with the DLL wrappers that its row of the
    /// service-to-wrapper dictionary lists and picks the ones it needs from that list itself.
    /// </summary>
    public abstract class ServiceBase
    {
        /// <summary>
        /// Creates the service over its DLL wrappers.
        /// </summary>
        /// <param name="dllWrapperList">The DLL wrappers of this service.</param>
        protected ServiceBase(IEnumerable<object> dllWrapperList)
        {
        }

        /// <summary>
        /// Ends the service. The base holds nothing to end; a service that holds native
        /// instances releases them in its override. The use-case factory that created the
        /// service calls this once at cleanup.
        /// </summary>
        public virtual void Terminate()
        {
        }
    }
}
