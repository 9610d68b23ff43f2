/*
 * Times one named operation with a Stopwatch. Start begins timing. Step returns the milliseconds
 * since the previous Start or Step. Stop returns the total elapsed time and halts the watch. Start
 * throws while running, and Step and Stop throw when not running. Each call logs at Information
 * level to the optional log source, and the hash code in the message tells apart instances sharing
 * a name. Dispose stops a counter that is still running.
 */
using System;
using System.Diagnostics;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// Represents the counter of a profiler.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This object is created by the <see cref="Profiler"/> profiler.  You 
    /// don't have to create it manually. It measures the aggregate time between start and stop.
    /// </para>
    /// </remarks>
    public class ProfilerCounter : IDisposable
    {
        private readonly string _counterName;
        private readonly Stopwatch _stopWatch;
        /// <summary>
        /// Elapsed milliseconds at the last Start or Step; Step subtracts it to get the interval.
        /// </summary>
        private double _lastTime;

        private readonly ILogSource _logSource;
        private readonly string _logCategory;

        /// <summary>
        /// logSource may be null, in which case every call skips logging.
        /// </summary>
        internal ProfilerCounter(string counterName, ILogSource logSource, string logCategory)
        {
            _counterName = counterName;

            _logSource = logSource;
            _logCategory = logCategory;

            _stopWatch = new Stopwatch();
        }

        internal void Start(string message)
        {
            if (_stopWatch.IsRunning)
            {
                throw new CbpException(CbpExceptionID.PROFILER_COUNTER_RUNNING, "ProfilerCounter.Start", _counterName);
            }

            // The stopwatch is never reset, so a Start after Stop resumes from the accumulated
            // total. Setting _lastTime from Elapsed makes the next Step count only from this
            // restart: stopped at 40 ms, restarted, a Step at 45 ms total returns 5.
            _stopWatch.Start();
            _lastTime = _stopWatch.Elapsed.TotalMilliseconds;
            if (_logSource != null && _logSource.ShouldLogInformation)
            {
                if (string.IsNullOrWhiteSpace(message))
                {
                    _logSource.LogFormat(LogLevel.Information, _logCategory, "Counter '{0}'/'{1}' started", _counterName, GetHashCode());
                }
                else
                {
                    _logSource.LogFormat(LogLevel.Information, _logCategory, "Counter '{0}'/'{1}' started - {2}", _counterName, GetHashCode(), message);
                }
            }
        }

        internal double Step(string message)
        {
            if (!_stopWatch.IsRunning)
            {
                throw new CbpException(CbpExceptionID.PROFILER_COUNTER_NOT_RUNNING, "ProfilerCounter.Step", _counterName);
            }

            var currentTime = _stopWatch.Elapsed.TotalMilliseconds;
            // Example: Start at 0 ms, Step at 12.5 ms returns 12.5, then Step at 20 ms returns
            // 7.5.
            var result = currentTime - _lastTime;
            _lastTime = currentTime;
            if (_logSource != null && _logSource.ShouldLogInformation)
            {
                if (string.IsNullOrWhiteSpace(message))
                {
                    _logSource.LogFormat(LogLevel.Information, _logCategory, "Counter '{0}'/'{1}' stepped - {2:0.000} ms", _counterName, GetHashCode(), result);
                }
                else
                {
                    _logSource.LogFormat(LogLevel.Information, _logCategory, "Counter '{0}'/'{1}' stepped - {2:0.000} ms - {3}", _counterName, GetHashCode(), result, message);
                }
            }
            return result;
        }

        internal double Stop(string message)
        {
            if (!_stopWatch.IsRunning)
            {
                throw new CbpException(CbpExceptionID.PROFILER_COUNTER_NOT_RUNNING, "ProfilerCounter.Stop", _counterName);
            }

            // Read before stopping; it includes time from any earlier Start/Stop runs of this
            // counter.
            var totalTime = _stopWatch.Elapsed.TotalMilliseconds;
            _stopWatch.Stop();
            if (_logSource != null && _logSource.ShouldLogInformation)
            {
                if (string.IsNullOrWhiteSpace(message))
                {
                    _logSource.LogFormat(LogLevel.Information, _logCategory, "Counter '{0}'/'{1}' stopped - {2:0.000} ms", _counterName, GetHashCode(), totalTime);
                }
                else
                {
                    _logSource.LogFormat(LogLevel.Information, _logCategory, "Counter '{0}'/'{1}' stopped - {2:0.000} ms - {3}", _counterName, GetHashCode(), totalTime, message);
                }
            }
            return totalTime;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only an explicit Dispose does work here. A running counter is stopped with no message,
        /// which logs the plain "stopped" line.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // ensure that the current counter has stopped
                if (_stopWatch != null && _stopWatch.IsRunning)
                {
                    Stop(null);
                }
            }
        }

        #endregion
    }
}
