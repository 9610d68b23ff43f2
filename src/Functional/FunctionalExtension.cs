using System;
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework.Functional
{
    /// <summary>
    /// Méthodes d'extensions utiles pour la programmation fonctionnelle.
    /// </summary>
    public static class FunctionalExtension
    {
        /// <summary>
        /// Applique l'action et retourne le résultat.
        /// </summary>
        /// <returns>Re résultat de l'action.</returns>
        /// <typeparam name="T">Le type de l'instance.</typeparam>
        /// <typeparam name="T1">Le type de la valeur de retour.</typeparam>
        /// <param name="instance">Actuel.</param>
        /// <param name="action">L'action à appliquer ou null ?.</param>
        public static T1 Then<T, T1>(this T instance, Func<T, T1> action)
        {
            // With no action, the instance itself is cast to T1, which throws InvalidCastException
            // when T is not convertible to T1.
            if (action == null)
                return (T1)(Object) instance; // action doesn't exists, do nothing
            
            return action(instance);
        }

        /// <summary>
        /// Applique l'action et, retourne l'instance.
        /// </summary>
        /// <returns>L'instance.</returns>
        /// <typeparam name="T">Le type de l'instance.</typeparam>
        /// <param name="instance">Actuel.</param>
        /// <param name="action">L'action à appliquer ou null ?.</param>
        public static T Do<T>(this T instance, Action<T> action)
        {
            // A null action is allowed and leaves the instance untouched.
            if (action == null)
                return instance; // action doesn't exists, do nothing

            action(instance);
            return instance;
        }

        /// <summary>
        /// Lève une exception si l'instance est null, sinon se comporte comme Do.
        /// </summary>
        /// <returns>L'instance.</returns>
        /// <typeparam name="T">Le type de l'instance.</typeparam>
        /// <param name="instance">Actuel.</param>
        /// <param name="exceptionFactory">le générateur d'exceptions.</param>
        public static T ThrowIfNull<T>(this T instance, Func<Exception> exceptionFactory)
        {
            // The factory is checked first, so a null factory fails even when the instance is not
            // null.
            Check.ArgumentNotNull(exceptionFactory, "exceptionFactory");
            if (instance == null)
            {
                throw exceptionFactory();
            }
            return instance;
        }

        /// <summary>
        /// Si le prédicat est vérifié, applique l'action et, retourne le résultat sinon, retourne l'instance.
        /// </summary>
        /// <returns>L'instance ou le résultat de l'action.</returns>
        /// <typeparam name="T">Le type de l'instance.</typeparam>
        /// <typeparam name="T1">Le type de la valeur de retour.</typeparam>
        /// <param name="instance">Actuel.</param>
        /// <param name="predicate">le prédicat.</param>
        /// <param name="action">L'action à appliquer ou null ?.</param>
        public static T1 ThenIf<T, T1>(this T instance, Func<T, bool> predicate, Func<T, T1> action)
        {
            // A null predicate, or a true predicate with a null action, returns the instance cast
            // to T1, with the same cast rule as Then.
            if (predicate == null)
                return (T1)(Object) instance; // predicate doesn't exists, do nothing
            if (predicate(instance) && action != null)
                return action(instance);
            return (T1)(Object) instance;
        }

        /// <summary>
        /// Si le prédicat est vérifié, applique l'action et, retourne l'instance.
        /// </summary>
        /// <returns>L'instance.</returns>
        /// <typeparam name="T">Le type de l'instance.</typeparam>
        /// <param name="instance">Actuel.</param>
        /// <param name="predicate">le prédicat.</param>
        /// <param name="action">L'action à appliquer ou null ?.</param>
        public static T DoIf<T>(this T instance, Func<T, bool> predicate, Action<T> action)
        {
            // The predicate is still evaluated when action is null, so any side effects it has
            // always happen.
            if (predicate == null)
                return instance; // predicate doesn't exists, do nothing

            if (predicate(instance) && action != null)
            {
                action(instance);
            }
            return instance;
        }
    }
}
