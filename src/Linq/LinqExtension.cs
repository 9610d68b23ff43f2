using System;
using System.Collections.Generic;

namespace Ixriren.Framework.Linq
{
    /// <summary>
    /// Ajout d'extension pour manipuler des listes d'éléments.
    /// </summary>
    public static class LinqExtension
    {
        /// <summary>
        /// Boucle sur les element et exécute l'action.
        /// </summary>
        /// <typeparam name="T">Indifférent.</typeparam>
        /// <param name="that">Elements à itérer.</param>
        /// <param name="action">Action à appliquer.</param>
        public static void ForEach<T>(this IList<T> that, Action<T, int> action)
        {
            // Both checks run before any item is visited, so a null argument fails without calling
            // the action once.
            Check.ArgumentNotNull(that, "that");
            Check.ArgumentNotNull(action, "action");

            // The index counts items in enumeration order starting at 0, so for a list of three
            // items the action receives positions 0, 1 and 2.
            int i = 0;
            foreach (T item in that)
            {
                action(item, i++);
            }
        }
    }
}
