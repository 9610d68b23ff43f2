/*
 * Finds the folder an application domain loads its assemblies from, and prefers the relative
 * search path when one is set.
 */
using System;
using System.IO;

namespace Ixriren.Framework
{
    public static class AppDomainExtensions
    {
        public static string GetApplicationLocation(this AppDomain appDomain)
        {
            Check.CheckIsNotNull(appDomain, () => { Check.ThrowNull("appDomain"); });

            if (!string.IsNullOrEmpty(appDomain.RelativeSearchPath))
            {
                // A relative search path is joined onto BaseDirectory, and a rooted one is
                // returned unchanged.
                if (!Path.IsPathRooted(appDomain.RelativeSearchPath))
                    return Path.Combine(appDomain.BaseDirectory, appDomain.RelativeSearchPath);
                else
                    return appDomain.RelativeSearchPath;
            }
            else
            {
                return appDomain.BaseDirectory;
            }
        }
    }
}
