using System;

namespace Ixriren.Framework.Collections.Caches
{
	/// <summary>
	/// Permet de passer des infos sur un event capacity lors d'un event
	/// </summary>
	public class CacheCapacityReachedEventArgs<TKey>:EventArgs
	{
        TKey _ProposedKey;

        /// <summary>
        /// Internal constructor: only this assembly raises the event.
        /// </summary>
        internal CacheCapacityReachedEventArgs(TKey proposedKey)
		{
            this._ProposedKey = proposedKey;
		}

        /// <summary>
        /// La key qui a propose l depassement de capacite
        /// </summary>
        public TKey ProposedKey
        {
            get { return this._ProposedKey; }
            // Internal setter so one args instance can be reused for another key.
            internal set { this._ProposedKey = value; }
        }
	}
}
