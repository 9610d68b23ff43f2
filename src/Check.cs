/*
 * Guard helpers that check an argument or a condition and throw when it fails. A null argument, or
 * a null or empty string, raises ArgumentNullException, with an optional message. A false
 * condition or a null value passed to NotNull raises InvalidOperationException. The CheckIs
 * extension methods do not throw on a failed test; they run a caller-supplied action instead.
 */
using System;
using System.Diagnostics;

namespace Ixriren.Framework
{
    public static class Check
    {
        [DebuggerNonUserCode]
        public static void ArgumentNotNull([ValidatedNotNull]object arg, string argumentName)
        {
            if (arg == null)
                ThrowNull(argumentName);
        }

        [DebuggerNonUserCode]
        public static void ArgumentNotNullOrEmpty([ValidatedNotNull]string arg, string argumentName)
        {
            // An empty string fails here too, and it still raises ArgumentNullException rather
            // than ArgumentException.
            if (string.IsNullOrEmpty(arg))
                ThrowNull(argumentName);
        }

        [DebuggerNonUserCode]
        public static void ArgumentNotNull([ValidatedNotNull]object arg, string argumentName, string message)
        {
            if (arg == null)
                ThrowNull(argumentName, message);
        }

        [DebuggerNonUserCode]
        public static void ArgumentNotNullOrEmpty([ValidatedNotNull]string arg, string argumentName, string message)
        {
            if (string.IsNullOrEmpty(arg))
                ThrowNull(argumentName, message);
        }

        /// <summary>
        /// Returns arg unchanged so the check can sit inside an assignment. When T is a value type,
        /// the boxed arg is never null, so this never throws.
        /// </summary>
        public static T ArgumentNotNullAndReturn<T>([ValidatedNotNull]T arg, string argumentName, string message)
        {
            ArgumentNotNull(arg, argumentName, message);

            return arg;
        }

        public static T ArgumentNotNullAndReturn<T>([ValidatedNotNull]T arg, string argumentName)
        {
            ArgumentNotNull(arg, argumentName);

            return arg;
        }

        /// <summary>
        /// Reports invalid state rather than a bad parameter, so it throws
        /// InvalidOperationException instead of ArgumentNullException.
        /// </summary>
        public static void NotNull(object arg, string message)
        {
            if (arg == null)
                ThrowInvalidOperation(message);
        }

        [DebuggerNonUserCode]
        public static void IsTrue(bool condition, string message)
        {
            if (!condition)
                ThrowInvalidOperation(message);
        }

        [DebuggerNonUserCode]
        public static void CheckIsNotNull<T>([ValidatedNotNull]this T value, Action onNullAction) where T : class
        {
            // The action is checked before the value, so a null action throws even when value is
            // non-null.
            ArgumentNotNull(onNullAction, "onNullAction");

            if (value == null)
            {
                // If the action does not throw, control returns here and the method ends normally.
                onNullAction();
            }
        }

        [DebuggerNonUserCode]
        public static void CheckIsTrue(this bool value, Action onFalseAction)
        {
            ArgumentNotNull(onFalseAction, "onFalseAction");

            if (!value)
            {
                onFalseAction();
            }
        }

        [DebuggerNonUserCode]
        public static void CheckIsNotNullOrEmpty([ValidatedNotNull]this string value, Action onNullOrEmptyAction)
        {
            ArgumentNotNull(onNullOrEmptyAction, "onNullOrEmptyAction");

            if (String.IsNullOrEmpty(value))
            {
                onNullOrEmptyAction();
            }
        }

        /// <summary>
        /// Marker attribute with no members. It tags the guarded parameters above as checked for
        /// null, for static analysis.
        /// </summary>
        internal sealed class ValidatedNotNullAttribute : Attribute { }

        [DebuggerNonUserCode]
        public static void ThrowNull(string argName)
        {
            throw new ArgumentNullException(argName);
        }

        [DebuggerNonUserCode]
        public static void ThrowNull(string argName, string message)
        {
            throw new ArgumentNullException(argName, message);
        }

        [DebuggerNonUserCode]
        public static void ThrowInvalidOperation(string message)
        {
            throw new InvalidOperationException(message);
        }

        /// <summary>
        /// Argument guards, written Check.Argument.IsNotNull(value, name).
        /// </summary>
        public static class Argument
        {
            [DebuggerNonUserCode]
            public static void IsNotNull([ValidatedNotNull]object value, string name)
            {
                ArgumentNotNull(value, name);
            }
        }
    }
}
