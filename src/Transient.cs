/*
 * Holds a value type whose current value can be overridden for a scope and later restored, keeping
 * the values on a stack whose top is the current value. The constructor pushes the start value.
 * Change gives DisposableFactory one delegate that pushes the override and one that pops the top
 * entry, and Transient.Create lets the compiler infer T.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Ixriren.Framework;

namespace Ixriren.Framework
{
    /// <summary>
    /// Value that can be temporarily overridden
    /// </summary>
    public class Transient<T> where T : struct
    {
        public Transient(T startValue)
        {
            this.values.Push(startValue);
        }

        public T Value
        {
            get { return values.Peek(); }
            set
            {
                // Setting replaces the top entry, so while an override is active it changes the
                // override, not the start value. For example: start at 5, Change(7), set 9, and
                // after the pop the value is 5 again.
                values.Pop();
                values.Push(value);
            }
        }

        public IDisposable Change(T newValue)
        {
            return DisposableFactory.Create(() => values.Push(newValue), () => values.Pop());
        }

        Stack<T> values = new Stack<T>();

        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates",
            Justification = "Fait comme Nullable")]
        public static implicit operator Transient<T>(T value)
        {
            return new Transient<T>(value);
        }

        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates",
            Justification = "Fait comme Nullable")]
        public static implicit operator T(Transient<T> value)
        {
            Check.ArgumentNotNull(value, "value");
            return value.Value;
        }
    }

    /// <summary>
    /// Factory for transient values.
    /// </summary>
    public static class Transient
    {
        public static Transient<T> Create<T>(T value) where T : struct
        {
            return new Transient<T>(value);
        }
    }
}
