using Ixriren.Framework;
using System;

namespace Ixriren.Framework
{
    /// <summary>
    /// Extension du ExceptionHandler
    /// </summary>
    public static class ExceptionHandlerExtension
    {
        /// <summary>
        /// Try le code appelé par l'action, le handler est appelé si une exception est lancé par l'action
        /// </summary>
        /// <param name="action">Action à exécuter</param>
        /// <param name="handler">Action appelé si une exception sort de la fonction définit comme action</param>
        public static void TryCatch(this IExceptionHandler exceptionHandler, Action action, Action<Exception> handler)
        {
            Check.ArgumentNotNull(exceptionHandler, "exceptionHandler");
            Check.ArgumentNotNull(action, "action");
            Check.ArgumentNotNull(handler, "handler");
            // wrap choix utilisateur entre logger ou rehandler
            exceptionHandler.TryCatch(
              action,
              e =>
                  {
                      // The caller's handler only observes the exception. Returning true reports
                      // it as handled, so this overload never lets the exception leave TryCatch.
                      handler(e);
                      // on swallow par défaut
                      return true;
                  });
        }

        /// <summary>
        /// Try le code appelé par l'action, le handler est appelé si une exception est lancé par l'action
        /// </summary>
        /// <typeparam name="T">Le type de retour de la fonction</typeparam>
        /// <param name="func">Fonction à exécuter retournant une valeur T</param>
        /// <param name="handler">Action appelé si une exception sort de la fonction définit comme action</param>
        /// <returns>la valeur retournée de la fonction ou default(T)</returns>
        public static T TryCatch<T>(this IExceptionHandler exceptionHandler, Func<T> func, Action<Exception> handler)
        {
            Check.ArgumentNotNull(exceptionHandler, "exceptionHandler");
            Check.ArgumentNotNull(func, "action");
            Check.ArgumentNotNull(handler, "handler");
            // wrap choix utilisateur entre logger ou rehandler
            var result = default(T);
            // The assignment inside the lambda is the only place result changes. If func throws
            // before returning, result keeps default(T), e.g. null or 0.
            exceptionHandler.TryCatch(
              () => result = func(),
              e =>
                  {
                      handler(e);
                      // Unlike the other two overloads, this one returns false after the handler
                      // runs. What false means is decided by IExceptionHandler.TryCatch, so the
                      // exception may not be swallowed here.
                      return false;
                  });
            // When func failed and the exception did not propagate, this is default(T). Callers
            // cannot tell that from a genuine default result.
            return result;
        }

        /// <summary>
        /// Try le code appelé par l'action, le handler est appelé si une exception est lancé par l'action
        /// </summary>
        /// <typeparam name="T">Le type de retour de la fonction</typeparam>
        /// <param name="func">Fonction à exécuter retournant une valeur T</param>
        /// <param name="handler">Fonction appelé si une exception sort de la fonction définit comme action, la valeur retournée permet de définir la valeur retournée par la fonction TryCatch</param>
        /// <returns>la valeur retournée de la fonction</returns>
        public static T TryCatch<T>(this IExceptionHandler exceptionHandler, Func<T> func, Func<Exception, T> handler)
        {
            Check.ArgumentNotNull(exceptionHandler, "exceptionHandler");
            Check.ArgumentNotNull(func, "func");
            Check.ArgumentNotNull(handler, "handler");
            // wrap choix utilisateur entre logger ou rehandler
            var result = default(T);
            // A failure in func is replaced by the handler's own return value, so the handler
            // decides what the caller gets.
            exceptionHandler.TryCatch(
              () => result = func(),
              e =>
              {
                  // This runs after func has failed, so it overwrites the still-default result. If
                  // the handler itself throws, the behaviour depends on
                  // IExceptionHandler.TryCatch.
                  result = handler(e);
                  // dans tous les cas, on swallow l'erreur car on demand de travailler sur un TryCatch
                  return true;
              });
            // This is func's value on success, or the handler's value on failure.
            return result;
        }
    }
}
