/*
 * Builds a cross-process lock for a name, waiting at most two minutes to acquire it.
 */
using System;

namespace Ixriren.Framework.Threading
{
	internal class CrossProcessLockFactory
	{
		const int DEFAULT_TIMEOUT = 2;

		public static IDisposable CreateCrossProcessLock(string name)
		{
			return new CrossProcessLock(TimeSpan.FromMinutes(DEFAULT_TIMEOUT), name);
		}
	}
}
