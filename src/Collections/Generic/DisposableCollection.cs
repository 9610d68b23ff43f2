/*
 * A Collection of disposables that, when it is disposed, disposes every non-null item it holds, in
 * order. The items stay in the collection afterwards, so a second Dispose disposes them again. A
 * null items array gives an empty collection.
 */
using System;
using System.Collections.ObjectModel;

namespace Ixriren.Framework.Collections.Generic
{
    /// <summary>
    /// A collection of disposable items, disposed together with it.
    /// </summary>
    public class DisposableCollection<T> : Collection<T>, IDisposable where T : IDisposable
    {
        public DisposableCollection(params T[] items)
        {
            foreach (var item in items ?? new T[0])
            {
                Add(item);
            }
        }

        public void Dispose()
        {
            foreach (var item in this)
            {
                if (item != null)
                {
                    item.Dispose();
                }
            }
        }
    }
}
