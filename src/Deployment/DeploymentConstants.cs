/*
 * Exposes a fixed string through the static read-only property LogSource, backed by a static
 * readonly field rather than a const.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework.Deployment
{
	public static class DeploymentConstants
	{
		[SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
		static readonly string LOG_SOURCE = "Ixriren.Framework.Deployment";
		public static string LogSource { get { return LOG_SOURCE; }}
	}
}
