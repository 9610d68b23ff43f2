using System;
using System.Runtime.Serialization;

namespace Ixriren.Framework
{
    /// <summary>
    /// Represents a weak reference, which references an object while still allowing that object to be reclaimed by garbage collection.
    /// </summary>
    /// <typeparam name="T">Type of the referenced object</typeparam>
	[Serializable]
    public class WeakReference<T> : WeakReference where T : class
    {
        /// <summary>
        /// Initializes a new instance of the WeakReference class, referencing the specified object.
        /// </summary>
        /// <param name="reference">An object to reference</param>
		public WeakReference(T reference)
			: base(reference)
		{
		}

        /// <summary>
        /// Gets or sets the object (the target) referenced by the current WeakReference object.
        /// </summary>
		new public T Target
		{
			// The cast yields null once the target has been collected, so callers must check the
			// result before use.
			get
			{
				return ((T)(base.Target));
			}
			// Setting null clears the reference; any other value is stored weakly like the
			// constructor argument.
			set
			{
				base.Target = value;
			}
		}

		/// <summary>
		/// Needed so the serializable base can restore the reference during deserialization.
		/// </summary>
		protected WeakReference(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
