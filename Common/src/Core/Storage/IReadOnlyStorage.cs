using System.Collections.Generic;

namespace Selnevel.IJ.Common.Core.Storage
{
    /// <summary>
    /// Read view of a process-wide store of one element type.
    /// </summary>
    /// <typeparam name="T">The element type.</typeparam>
    public interface IReadOnlyStorage<T>
    {
        /// <summary>
        /// Gives a copy of the stored elements, oldest first.
        /// </summary>
        /// <returns>The elements.</returns>
        IReadOnlyList<T> ListAllAsReadOnly();
    }
}
