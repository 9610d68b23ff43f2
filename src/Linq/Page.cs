using System.Collections.Generic;

namespace Ixriren.Framework.Linq
{
    /// <summary>
    /// Standard Liste implementé pour les pages
    /// </summary>
    /// <typeparam name="T">Object</typeparam>
    class Page<T> : List<T>, IPage<T>
    {
        /// <summary>
        /// Constructeur d'une pagination
        /// </summary>
        /// <param name="size">Taille de la page</param>
        /// <param name="pageNumber">Index de la page</param>
        public Page(int size, int pageNumber)
            : base(size)
        {
            // The size passed to base only presets the list's capacity; the page starts empty and
            // callers must add its items. PageNumber is stored as given, with no range check.
            this.PageNumber = pageNumber;
        }

        #region Members

        /// <summary>
        /// Représente l'index de page courant où 0 est La première page
        /// </summary>
        public int PageNumber { get; private set; }

        #endregion
    }
}
