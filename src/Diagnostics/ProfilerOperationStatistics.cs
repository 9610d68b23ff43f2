/*
 * Keeps per-name duration statistics in a process-wide concurrent dictionary. Record creates an
 * entry holding the first duration or folds a new duration into the existing one. When an entry
 * reaches 100 calls, its summary goes to Trace and the dictionary keeps a fresh empty entry, so
 * each printed line covers a batch of 100 calls.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;

namespace Ixriren.Framework.Diagnostics
{
    public class ProfilerOperationStatistics
    {
        private static ConcurrentDictionary<string, ProfilerOperationStatistics> Operations = new ConcurrentDictionary<string, ProfilerOperationStatistics>();

        public static void Record(string name, double duration)
        {
            Operations.AddOrUpdate(name, n => new ProfilerOperationStatistics(name, duration), (n, s) => s.AddCall(duration));
        }

        private ProfilerOperationStatistics(string name)
        {
            Name = name;
            Calls = 0;

            Average = 0;
            Max = 0;
            Min = 0;
        }

        private ProfilerOperationStatistics(string name, double duration)
        {
            Name = name;
            Calls = 1;

            Average = duration;
            Max = duration;
            Min = duration;
        }

        public string Name { get; set; }
        public int Calls { get; private set; }
        public double Average { get; private set; }
        public double Max { get; set; }
        public double Min { get; set; }

        private ProfilerOperationStatistics AddCall(double duration)
        {
            var firstCall = Calls == 0;
            // Calls is incremented inside the expression before dividing. Example: Calls 2,
            // Average 10, duration 16 gives (20 + 16) / 3 = 12.
            Average = (Calls * Average + duration) / ++Calls;
            // A reset entry has Min 0, so the first call after a reset must take the duration
            // directly. Max starts at 0 and needs no such case for non-negative durations.
            Min = firstCall ? duration : Math.Min(Min, duration);
            Max = Math.Max(Max, duration);

            if (Calls % 100 == 0)
            {
                Trace.WriteLine(ToString());
                return new ProfilerOperationStatistics(Name);
            }

            return this;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Name={4}, Calls={0}, Average={1:0.000}ms, Min={2:0.000}ms, Max={3:0.000}ms", Calls, Average, Min, Max, Name);
        }
    }
}
