using System;
using System.Diagnostics.CodeAnalysis;
using Ixriren.Framework.Configuration;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// Static utility for performance measurements
    /// </summary>
    public static class Profiler
    {
        /// <summary>
        /// Name of the configuration section read once, when the class is first used, to decide
        /// whether profiling is on.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string PROFILER_SECTION = "ixriren.framework.diagnostics/profiler";

        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string PROFILER_CATEGORY = "Ixriren.Framework.Diagnostics.Profiler";

        /// <summary>
        /// Indicates if the profiler is actually activated.
        /// </summary>
        /// <remarks>
        /// The activation can be configured in the configuration file of the application.
        /// </remarks>
        private static bool _enabled = GetEnabledFromConfiguration();

        /// <summary>
        /// Gets a value indicating whether the profiler is enable;
        /// </summary>
        /// <value><c>true</c> if the profiler is enabled; otherwise, <c>false</c>.</value>
        public static bool Enabled
        {
            get { return _enabled; }
            private set { _enabled = value; }
        }

        /// <summary>
        /// Disables the profiler.
        /// </summary>
        /// <remarks>
        /// This method should only be called if you absolutely need to disable the profiler programmatically.
        /// Otherwise, preferably enable/disable the profiler thanks to the configuration file (configure the appSettings node and set the 'ProfilerEnabled' 
        /// configuration key to False to disable the profiler, true to enable it).
        /// </remarks>
        [Obsolete(
                "Cette méthode ne devrait pas être appelée explicitement dans le code. Utilisez plutôt le fichier de configuration 'Ixriren.Framework.Common.config' pour activer/désactiver le 'Profiler'."
                )]
        public static void Disable()
        {
            Enabled = false;
        }

        /// <summary>
        /// Enables the profiler.
        /// </summary>
        /// <remarks>
        /// This method should only be called if you absolutely need to enable the profiler programmatically.
        /// Otherwise, preferably enable/disable the profiler thanks to the configuration file (configure the appSettings node and set the 'ProfilerEnabled' 
        /// configuration key to False to disable the profiler, true to enable it).
        /// </remarks>
        [Obsolete(
            "Cette méthode ne devrait pas être appelée explicitement dans le code. Utilisez plutôt le fichier de configuration 'Ixriren.Framework.Common.config' pour activer/désactiver le 'Profiler'."
            )]
        public static void Enable()
        {
            Enabled = true;
        }

        /// <summary>
        /// Starts a profiling counter.
        /// </summary>
        /// <param name="counterName">Name of the counter.</param>
        /// <returns>The just created counter.</returns>
        public static ProfilerCounter Start(string counterName)
        {
            return Start(counterName, null, null, null);
        }

        /// <summary>
        /// Starts a log source.
        /// </summary>
        /// <param name="counterName">Name of the counter.</param>
        /// <param name="logSource">The log source.</param>
        /// <param name="logCategory">The log category.</param>
        /// <returns>The just created counter.</returns>
        public static ProfilerCounter Start(string counterName, ILogSource logSource, string logCategory)
        {
            return Start(counterName, null, logSource, logCategory);
        }

        /// <summary>
        /// Starts a profiling counter and eventually logs the given message.
        /// </summary>
        /// <param name="counterName">Name of the counter.</param>
        /// <param name="_message">The profiling message string.</param>
        /// <param name="logSource">The log source.</param>
        /// <param name="logCategory">The log category.</param>
        /// <returns>The just created counter.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification = "l'underscore permet de supprimer la CA1303 du code des appelants")]
        public static ProfilerCounter Start(string counterName, string _message, ILogSource logSource, string logCategory)
        {
            // When disabled, callers receive null and must tolerate it; Step and Stop return 0
            // without checking the counter.
            if (!Enabled)
            {
                return null;
            }

            // Blank or whitespace-only names are rejected as well as null, though the exception
            // type is ArgumentNullException.
            if (string.IsNullOrWhiteSpace(counterName))
            {
                throw new ArgumentNullException("counterName");
            }
            
            // Counters with no category are logged under the profiler's own category.
            ProfilerCounter counter = new ProfilerCounter(counterName, logSource, logCategory ?? PROFILER_CATEGORY);
            try
            {
                // If starting fails, the counter is disposed before the exception is rethrown, so
                // no half-started counter is left behind.
                counter.Start(_message);
            }
            catch
            {
                if (counter != null)
                {
                    counter.Dispose();
                }
                throw;
            }
            return counter;
        }

        /// <summary>
        /// Measures the time, in ticks, since the last measurement.
        /// </summary>
        /// <param name="counter">Profiling counter.</param>
        /// <returns>The number of ticks that have occurred between the previous step (or 
        /// <see cref="ProfilerCounter.Start()"/> if there is no previous
        /// measurement) and now.</returns>
        public static double Step(ProfilerCounter counter)
        {
            return Step(counter, null);
        }

        /// <summary>
        /// Measures the time, in ticks, since the last measurement and eventually logs the given message.
        /// </summary>
        /// <param name="counter">Profiling counter.</param>
        /// <param name="_message">The profiling message string.</param>
        /// <returns>The number of ticks that have occurred between the previous step (or 
        /// <see cref="ProfilerCounter.Start()"/> if there is no previous
        /// measurement) and now.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification = "l'underscore permet de supprimer la CA1303 du code des appelants")]
        public static double Step(ProfilerCounter counter, string _message)
        {
            if (!Enabled)
            {
                return 0;
            }

            // The null check runs only while profiling is enabled, so a null counter from a
            // disabled Start never fails here.
            Check.CheckIsNotNull(counter, () => { Check.ThrowNull("counter"); });
            return counter.Step(_message);
        }

        /// <summary>
        /// Stops a profiling counter.
        /// </summary>
        /// <param name="counter">Profiling counter.</param>
        /// <returns>The number of ticks that have occurred since profiling began.</returns>
        public static double Stop(ProfilerCounter counter)
        {
            return Stop(counter, null);
        }

        /// <summary>
        /// Stops a profiling counter and eventually logs the given message.
        /// </summary>
        /// <param name="counter">Profiling counter.</param>
        /// <param name="_message">The profiling message string.</param>
        /// <returns>The number of ticks that have occurred since profiling began.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification = "l'underscore permet de supprimer la CA1303 du code des appelants")]
        public static double Stop(ProfilerCounter counter, string _message)
        {
            if (!Enabled)
            {
                return 0;
            }

            Check.CheckIsNotNull(counter, () => { Check.ThrowNull("counter"); });
            return counter.Stop(_message);
        }


        #region Configuration

        /// <summary>
        /// Gets the enabled value from the configuration file.
        /// </summary>
        /// <returns></returns>
        private static bool GetEnabledFromConfiguration()
        {
            // The configuration is disposed right after the flag is read, which also deletes its
            // temporary copy.
            using (IConfiguration configuration = ConfigurationFactory.GetConfiguration((string)null))
            {
                ProfilerSection profilerSection = configuration.Configuration.GetSection<ProfilerSection>(PROFILER_SECTION);
                // A missing section means profiling stays off.
                return profilerSection != null && profilerSection.Enabled;
            }
        }

        #endregion
    }
}
