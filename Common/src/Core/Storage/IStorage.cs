using System;

namespace Selnevel.IJ.Common.Core.Storage
{
    /// <summary>
    /// Read and write view of a process-wide store of one element type.
    /// </summary>
    /// <typeparam name="T">The element type.</typeparam>
    public interface IStorage<T> : IReadOnlyStorage<T>
    {
        /// <summary>
        /// Adds an element at the end.
        /// </summary>
        /// <param name="item">The element.</param>
        void Add(T item);

        /// <summary>
        /// Replaces every element that matches with the given one.
        /// </summary>
        /// <param name="match">Which elements are replaced.</param>
        /// <param name="item">The new element.</param>
        /// <returns>False when nothing matched, so that the caller adds it instead.</returns>
        bool Update(Func<T, bool> match, T item);

        /// <summary>
        /// Removes every element.
        /// </summary>
        void RemoveAll();
    }
}
