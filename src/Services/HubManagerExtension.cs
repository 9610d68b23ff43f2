namespace Ixriren.Framework.Services
{
    using System;

    /// <summary>
    /// Null-conditional helpers for reference types; each checks the receiver for null once and
    /// never checks the delegate, so a null delegate fails only when the instance is non-null.
    /// </summary>
    internal static class HubManagerExtension
    {
        /// <summary>
        ///   Si l'instance de <paramref name="instance" /> n'est pas nulle,
        ///   la méthode retourne le résultat de <paramref name="action" />.
        /// </summary>
        /// <typeparam name="T"> Le type de l'instance. </typeparam>
        /// <param name="instance"> L'instance pouvant être nulle. </param>
        /// <param name="action"> L'action à exécuter sur l'instance. </param>
        /// <returns>La valeur de retour de <paramref name="action" />.</returns>
        public static T1 With<T, T1>(this T instance, Func<T, T1> action)
            where T : class
        {
            // A null instance yields default(T1): null for reference results, zero or false for
            // value types, so a caller cannot tell a null receiver from an action that returned
            // that default.
            return instance != null ? action(instance) : default(T1);
        }

        /// <summary>
        ///   Si l'instance de <paramref name="instance" /> n'est pas nulle,
        ///   <paramref name="action" />sera exécutée.
        ///   Sinon rien ne se passe.<br /> Et dans tous les cas, la méthode retourne l'instance passée en paramètre.
        /// </summary>
        /// <typeparam name="T"> Le type de l'instance. </typeparam>
        /// <param name="instance"> L'instance pouvant être nulle. </param>
        /// <param name="action"> L'action à exécuter sur l'instance. </param>
        public static T Do<T>(this T instance, Action<T> action)
            where T : class
        {
            // The action runs only for a non-null instance; the same reference is returned either
            // way, which lets calls chain even when the receiver is null.
            if (instance != null)
            {
                action(instance);
            }

            return instance;
        }

        /// <summary>
        ///   Si l'instance de <paramref name="instance" /> n'est pas nulle,
        ///   <paramref name="action" />sera exécutée.
        ///   Sinon rien ne se passe.<br />
        ///   Et dans tous les cas, la méthode retourne le résultat de <paramref name="action" />.
        /// </summary>
        /// <typeparam name="T">
        ///   Le type de l'instance.
        /// </typeparam>
        /// <typeparam name="T1">
        ///   Le type de l'instance à retourner.
        /// </typeparam>
        /// <param name="instance">
        ///   L'instance pouvant être nulle.
        /// </param>
        /// <param name="action">
        ///   L'action à exécuter sur l'instance.
        /// </param>
        /// <returns>
        ///   La valeur de retour de <paramref name="action" />.
        /// </returns>
        /// <remarks>
        ///   <para>
        ///     La méthode reprend les mêmes caractéristiques de <see cref="With{T,T1}" />,
        ///     sauf qu'elle ne retourne pas d'objet différent de l'instance de réception.
        ///   </para>
        /// </remarks>
        public static T1 Returns<T, T1>(this T instance, Func<T, T1> action)
            where T : class
        {
            // Same behaviour as With: the action's result for a non-null instance, default(T1)
            // otherwise.
            if (instance != null)
            {
                return action(instance);
            }

            return default(T1);
        }

        /// <summary>
        ///   Si l'instance de <paramref name="instance" /> est nulle,
        ///   la méthode lèvera l'exception produit par <paramref name="exceptionCreator" />.
        /// </summary>
        /// <typeparam name="T"> Le type de l'instance. </typeparam>
        /// <param name="instance"> L'instance pouvant être nulle. </param>
        /// <param name="exceptionCreator"> Le créateur d'exception à lever. </param>
        public static T ThrowIfNull<T>(this T instance, Func<Exception> exceptionCreator)
            where T : class
        {
            // The exception is only built when needed, so creating it costs nothing on the
            // non-null path.
            if (instance == null)
            {
                throw exceptionCreator();
            }

            // Returning the instance lets the check sit inline in an assignment or call chain.
            return instance;
        }
    }
}
