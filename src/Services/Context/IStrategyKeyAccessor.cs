/*
 * Lets code that holds strategy keys for different context types handle them alike, through a Type
 * and IContext values instead of the generic parameter. SetStrategy takes the strategy as a plain
 * object.
 */
using System;

using Ixriren.Framework.Collections.Caches;

namespace Ixriren.Framework.Services.Context
{
    /// <summary>
    /// Vue non générique d'une <see cref="StrategyKey{T}"/>.
    /// </summary>
    internal interface IStrategyKeyAccessor
    {
        Type ContextType { get; }

        IContextStrategy Strategy { get; }

        void SetStrategy(object strategy);

        IContext GetContext(IHub hub, ICache<object, object> storage);

        bool TryGetContext(IHub hub, ICache<object, object> storage, out IContext context);

        void SetContext(IHub hub, ICache<object, object> storage, IContext context);
    }
}
