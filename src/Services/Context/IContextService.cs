using System;
using System.Collections.Generic;

namespace Ixriren.Framework.Services.Context
{
    /// <summary>
    /// Service de gestion des contextes, rangés sous leur type exact selon la stratégie de ce type.
    /// </summary>
    public interface IContextService
    {
        void SetContextStrategy<T>(IContextStrategy strategy) where T : IContext;

        void SetContext<T>(T context) where T : IContext;

        void SetContext(Type contextType, object context);

        T GetContext<T>() where T : IContext;

        void ClearContext<T>() where T : IContext;

        bool HasContext<T>() where T : IContext;

        /// <summary>
        /// Contextes visibles de l'appelant dont le type a pour stratégie <typeparamref name="TStrategy"/>.
        /// </summary>
        IDictionary<Type, IContext> GetContexts<TStrategy>() where TStrategy : IContextStrategy;
    }
}
