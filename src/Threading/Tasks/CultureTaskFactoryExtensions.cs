using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Ixriren.Framework.Threading.Tasks
{
    /// <summary>
    /// Starts tasks under the caller's cultures.
    /// </summary>
    public static class CultureTaskFactoryExtensions
    {
        /// <summary>
        /// Creates and starts a task that runs under the caller's CurrentCulture and CurrentUICulture.
        /// </summary>
        public static Task CultureContextualStartNew(this TaskFactory factory, Action action)
        {
            return CultureContextualStartNew(factory, action, CancellationToken.None);
        }

        /// <summary>
        /// Creates and starts a task that runs under the caller's CurrentCulture and CurrentUICulture.
        /// </summary>
        public static Task CultureContextualStartNew(this TaskFactory factory, Action action, CancellationToken token)
        {
            Check.CheckIsNotNull(factory, () => Check.ThrowNull("factory"));

            var culture = CultureInfo.CurrentCulture;
            var uiCulture = CultureInfo.CurrentUICulture;

            return factory.StartNew(() => WithCultures(culture, uiCulture, () => { action(); return true; }), token);
        }

        /// <summary>
        /// Creates and starts a task that runs under the caller's CurrentCulture and CurrentUICulture.
        /// </summary>
        public static Task<T> CultureContextualStartNew<T>(this TaskFactory factory, Func<T> function)
        {
            return CultureContextualStartNew(factory, function, CancellationToken.None);
        }

        /// <summary>
        /// Creates and starts a task that runs under the caller's CurrentCulture and CurrentUICulture.
        /// </summary>
        public static Task<T> CultureContextualStartNew<T>(this TaskFactory factory, Func<T> function, CancellationToken token)
        {
            Check.CheckIsNotNull(factory, () => Check.ThrowNull("factory"));

            var culture = CultureInfo.CurrentCulture;
            var uiCulture = CultureInfo.CurrentUICulture;

            return factory.StartNew(() => WithCultures(culture, uiCulture, function), token);
        }

        /// <summary>
        /// Runs the function under the given cultures, then gives the pool thread its own back.
        /// </summary>
        private static T WithCultures<T>(CultureInfo culture, CultureInfo uiCulture, Func<T> function)
        {
            var thread = Thread.CurrentThread;
            var previousCulture = thread.CurrentCulture;
            var previousUICulture = thread.CurrentUICulture;

            thread.CurrentCulture = culture;
            thread.CurrentUICulture = uiCulture;
            try
            {
                return function();
            }
            finally
            {
                thread.CurrentCulture = previousCulture;
                thread.CurrentUICulture = previousUICulture;
            }
        }
    }
}
