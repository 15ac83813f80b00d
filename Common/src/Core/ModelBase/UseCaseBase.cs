using System;
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.Common.Core.ModelBase
{
    /// <summary>
    /// Base of the core use cases. A use case is created with the services that its row of the
    /// use-case-to-service dictionary lists.
    /// </summary>
    public abstract class UseCaseBase
    {
        private readonly List<object> serviceList;

        /// <summary>
        /// Keeps the services the use case was created with.
        /// </summary>
        /// <param name="serviceList">The services of this use case.</param>
        protected UseCaseBase(IEnumerable<object> serviceList)
        {
            this.serviceList = serviceList?.ToList() ?? new List<object>();
        }

        /// <summary>
        /// Gives the first service that is of the given type, or null when none is.
        /// </summary>
        /// <param name="serviceType">The service interface asked for.</param>
        /// <returns>The service, or null.</returns>
        protected object ExtractService(Type serviceType)
        {
            return this.serviceList.FirstOrDefault(s => serviceType.IsInstanceOfType(s));
        }

        /// <summary>
        /// Ends the use case. Its services are ended by the use-case factory that created
        /// them, since a service may serve more than one use case.
        /// </summary>
        public virtual void Terminate()
        {
        }
    }
}
