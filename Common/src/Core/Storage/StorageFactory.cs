using System;
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.Common.Core.Storage
{
    /// <summary>
    /// Hands out one process-wide store per element type, so that every layer sees what another
    /// stored (the printer chosen, the downloaded XML infos, the installers, ...).
    /// </summary>
    public static class StorageFactory
    {
        private static readonly Dictionary<Type, object> Storages = new Dictionary<Type, object>();

        /// <summary>
        /// Gives the store of the element type, created on first use.
        /// </summary>
        /// <typeparam name="T">The element type.</typeparam>
        /// <returns>The store.</returns>
        public static IStorage<T> GetSharedInstance<T>()
        {
            lock (Storages)
            {
                if (!Storages.TryGetValue(typeof(T), out object storage))
                {
                    storage = new Storage<T>();
                    Storages.Add(typeof(T), storage);
                }

                return (IStorage<T>)storage;
            }
        }

        /// <summary>
        /// Gives the read view of the store of the element type.
        /// </summary>
        /// <typeparam name="T">The element type.</typeparam>
        /// <returns>The store.</returns>
        public static IReadOnlyStorage<T> GetSharedInstanceAsReadOnly<T>()
        {
            return GetSharedInstance<T>();
        }

        /// <summary>
        /// Empties every store, so that nothing of this run is seen afterwards.
        /// </summary>
        public static void Cleanup()
        {
            lock (Storages)
            {
                foreach (var storage in Storages.Values.Cast<IClearable>())
                {
                    storage.Clear();
                }
            }
        }

        private interface IClearable
        {
            void Clear();
        }

        /// <summary>
        /// A thread-safe list; readers get copies so that a later change doesn't move under them.
        /// </summary>
        private sealed class Storage<T> : IStorage<T>, IClearable
        {
            private readonly List<T> items = new List<T>();

            public void Add(T item)
            {
                lock (this.items)
                {
                    this.items.Add(item);
                }
            }

            public bool Update(Func<T, bool> match, T item)
            {
                lock (this.items)
                {
                    bool updated = false;
                    for (int i = 0; i < this.items.Count; i++)
                    {
                        if (match(this.items[i]))
                        {
                            this.items[i] = item;
                            updated = true;
                        }
                    }

                    return updated;
                }
            }

            public void RemoveAll() => this.Clear();

            public void Clear()
            {
                lock (this.items)
                {
                    this.items.Clear();
                }
            }

            public IReadOnlyList<T> ListAllAsReadOnly()
            {
                lock (this.items)
                {
                    return this.items.ToList().AsReadOnly();
                }
            }
        }
    }
}
