using System;

namespace Ixriren.Framework
{
    /// <summary>
    /// Provides useful methods to encapsulate recurrent try/catch blocks. 
    /// </summary>
   public static class ExceptionHelper
   {
      /// <summary>
      /// Encapsulates a try/handle block to try the specified action and handle exceptions that should be handled.
      /// <para>If an exception is handled, no exception will be propagated; if <paramref name="isHandled"/> returns false, the exception will be propagated.</para>
      /// If an exception occurs and is not handled, the exception will be propagated.
      /// </summary>
      /// <param name="action">The action to try.</param>
      /// <param name="isHandled">A predicate rule to verify if the exception should be handled or not.</param>
      /// <exception cref="ArgumentNullException"><para>action is null.</para>- or -<para>isHandled is null.</para></exception>
      /// <exception cref="Exception">Any exception that should be propagated.</exception>
      public static void TryHandle(Action action, Func<Exception, bool> isHandled)
      {
         // Unlike TryCatch, the predicate decides: when isHandled returns false, the original
         // exception is rethrown with its stack intact.
         Check.CheckIsNotNull(action, () =>
         {
            Check.ThrowNull("action");
         });
         Check.CheckIsNotNull(isHandled, () =>
         {
            Check.ThrowNull("isHandled");
         });

         try
         {
            action();
         }
         catch (Exception ex)
         {
             /* High-level or system-related exceptions must not be caught. */
             if (IsCriticalException(ex) || !isHandled(ex))
               throw;
         }
      }

      /// <summary>
      /// Encapsulates a try/catch block to try the specified action and catch exceptions that should be handled.
      /// <para>If an exception is handled, the <paramref name="catcher"/> delegate will be called.</para>
      /// If an exception occurs and is not handled, the exception will be propagated.
      /// </summary>
      /// <typeparam name="TResult">The generic type of the result.</typeparam>
      /// <param name="action">The action to try. This function must return a value.</param>
      /// <param name="catcher">The catch to execute when an exception occurs. This function must return a value.</param>
      /// <returns>The generic result. (Remark: the catcher, if executed, also returns a value).</returns>
      /// <exception cref="ArgumentNullException"><para>catcher is null.</para>- or -<para>action is null.</para></exception>
      /// <exception cref="Exception">Any exception that should be propagated.</exception>
      public static TResult TryCatch<TResult>(Func<TResult> action, Func<Exception, TResult> catcher)
      {
         Check.CheckIsNotNull(action, () =>
         {
            Check.ThrowNull("action");
         });
         Check.CheckIsNotNull(catcher, () =>
         {
            Check.ThrowNull("catcher");
         });

         try
         {
            return action();
         }
         catch (Exception ex)
         {
             /* High-level or system-related exceptions must not be caught. */
            if (IsCriticalException(ex))
               throw;
            // The catcher's return value becomes the result; if the catcher throws, that exception
            // propagates.
            return catcher(ex);
         }
      }

      /// <summary>
      /// Encapsulates a try/catch block to try the specified action and catch exceptions that should be handled.
      /// <para>If an exception is handled, the <paramref name="catcher"/> delegate will be called.</para>
      /// If an exception occcurs and is not handled, the exception will be propagated.
      /// </summary>
      /// <param name="action">The action to try.</param>
      /// <param name="catcher">The catch to execute when an exception occurs.</param>
      /// <exception cref="ArgumentNullException"><para>action is null.</para>- or -<para>catcher is null.</para></exception>
      /// <exception cref="Exception">Any exception that should be propagated.</exception>
      public static void TryCatch(Action action, Action<Exception> catcher)
      {
         Check.CheckIsNotNull(action, () =>
         {
            Check.ThrowNull("action");
         });
         Check.CheckIsNotNull(catcher, () =>
         {
            Check.ThrowNull("catcher");
         });

         try
         {
            action();
         }
         catch (Exception ex)
         {
             /* High-level or system-related exceptions must not be caught. */
            if (IsCriticalException(ex))
               throw;
            // A catcher that throws, as the service installer does, turns this into an exception
            // translation.
            catcher(ex);
         }
      }

      /// <summary>
      /// Encapsulates a try/catch block that catches only the exceptions of the listed types (and
      /// of their subtypes) into the <paramref name="catcher"/>; any other exception propagates.
      /// </summary>
      public static void TryCatch<TException1, TException2>(Action action, Action<Exception> catcher)
         where TException1 : Exception
         where TException2 : Exception
      {
         TryCatch(action, catcher, typeof(TException1), typeof(TException2));
      }

      /// <summary>
      /// Catches only the exceptions of the three listed types into the <paramref name="catcher"/>.
      /// </summary>
      public static void TryCatch<TException1, TException2, TException3>(Action action, Action<Exception> catcher)
         where TException1 : Exception
         where TException2 : Exception
         where TException3 : Exception
      {
         TryCatch(action, catcher, typeof(TException1), typeof(TException2), typeof(TException3));
      }

      /// <summary>
      /// Catches only the exceptions of the four listed types into the <paramref name="catcher"/>.
      /// </summary>
      public static void TryCatch<TException1, TException2, TException3, TException4>(Action action, Action<Exception> catcher)
         where TException1 : Exception
         where TException2 : Exception
         where TException3 : Exception
         where TException4 : Exception
      {
         TryCatch(action, catcher, typeof(TException1), typeof(TException2), typeof(TException3), typeof(TException4));
      }

      /// <summary>
      /// Catches only the exceptions of the five listed types into the <paramref name="catcher"/>.
      /// </summary>
      public static void TryCatch<TException1, TException2, TException3, TException4, TException5>(Action action, Action<Exception> catcher)
         where TException1 : Exception
         where TException2 : Exception
         where TException3 : Exception
         where TException4 : Exception
         where TException5 : Exception
      {
         TryCatch(action, catcher, typeof(TException1), typeof(TException2), typeof(TException3), typeof(TException4), typeof(TException5));
      }

      private static void TryCatch(Action action, Action<Exception> catcher, params Type[] exceptionTypes)
      {
         Check.ArgumentNotNull(catcher, "catcher");
         TryHandle(action, ex =>
         {
            if (!Array.Exists(exceptionTypes, t => t.IsInstanceOfType(ex)))
               return false;
            catcher(ex);
            return true;
         });
      }

      /// <summary>
      /// These three are never passed to a handler or catcher.
      /// </summary>
      private static bool IsCriticalException(Exception exception)
      {
          return exception is OutOfMemoryException
              || exception is StackOverflowException
              || exception is System.Threading.ThreadAbortException;
      }
   }
}
