/*
 * Returns the process command-line arguments and caches them after the first call. Each argument
 * that SecuredCommandLine recognises is expanded into the arguments it unsecures to, and all
 * results are flattened into one array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixriren.Framework.Linq;

namespace Ixriren.Framework
{
   public sealed class EnvironmentHelper
   {
      private static string[] s_args = null;
      private static object s_lock = new object();

      private EnvironmentHelper()
      {
      }

      public static string[] GetCommandLineArgs()
      {
         InitializeIfNeeded();

         return s_args;
      }

      private static void InitializeIfNeeded()
      {
         // Double-checked lock: the outer test skips locking once the array is cached, and the
         // inner test stops two threads that both saw null from building it twice.
         if (s_args == null)
         {
            lock (s_lock)
            {
               if (s_args == null)
               {
                  s_args = (from a in Environment.GetCommandLineArgs()
                            from b in ProcessArgument(a)
                            select b).ToArray();
               }
            }
         }
      }

      private static IEnumerable<string> ProcessArgument(string argument)
      {
         if (SecuredCommandLine.IsSecuredArgument(argument))
         {
            return SecuredCommandLine.UnsecureArguments(argument);
         }
         else
         {
            return argument.Yield<string>();
         }
      }
   }
}
