namespace Ixriren.Framework.Configuration
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Configuration;

	/// <summary>
	/// Implémentation de base du conteneur ConfigurationElementCollection
	/// </summary>
	/// <typeparam name="T">Type de ConfigurationElement des items du conteneur</typeparam>
	public class ConfigurationElementCollection<T> : ConfigurationElementCollection, IEnumerable<T>
		where T : KeyedConfigurationElement, new()
	{
		/// <summary>
		/// When overridden in a derived class, creates a new <see cref="T:System.Configuration.ConfigurationElement"/>.
		/// </summary>
		/// <returns>A newly created <see cref="T:System.Configuration.ConfigurationElement"/>.</returns>
		protected override ConfigurationElement CreateNewElement()
		{
			return new T();
		}

		/// <summary>
		/// When overridden in a derived class, gets the element key for a specified configuration element when overridden in a derived class.
		/// </summary>
		/// <param name="element">The <see cref="T:System.Configuration.ConfigurationElement"/> to return the key for.</param>
		/// <returns>An <see cref="T:System.Object"/> that acts as the key for the specified <see cref="T:System.Configuration.ConfigurationElement"/>.</returns>
		protected override object GetElementKey(ConfigurationElement element)
		{
			// Each item supplies its own key through Key(), so items with equal keys collide in
			// the collection.
			return ((T)element).Key();
		}

		/// <summary>
		/// Adds a configuration element to the configuration element collection.
		/// </summary>
		/// <param name="element">The <see cref="T:System.Configuration.ConfigurationElement"/> to add.</param>
		protected override void BaseAdd(ConfigurationElement element)
		{
			// Passing false disables exceptions for equivalent elements, so adding an element
			// whose key is already present does not throw.
			base.BaseAdd(element, false);
		}

		/// <summary>
		/// Gets the attribute.
		/// </summary>
		/// <typeparam name="TAttribute">The type of the attribute.</typeparam>
		/// <param name="name">The name.</param>
		/// <returns>TAttribute.</returns>
		protected TAttribute GetAttribute<TAttribute>(string name)
		{
			return (TAttribute)base[name];
		}

		/// <summary>
		/// Sets the attribute.
		/// </summary>
		/// <typeparam name="TAttribute">The type of the attribute.</typeparam>
		/// <param name="name">The name.</param>
		/// <param name="value">The value.</param>
		protected void SetAttribute<TAttribute>(string name, TAttribute value)
		{
			base[name] = value;
		}

		/// <summary>
		/// Accès à l'élément par l'index dans l'ensemble.
		/// </summary>
		/// <param name="index">index dans l'ensemble</param>
		/// <returns>l'élément à l'index spécifié</returns>
		/// <value>T.</value>
		public T this[int index]
		{
			get
			{
				return (T)this.BaseGet(index);
			}

			set
			{
				// The existing item is removed first so that the add at the same index replaces it
				// rather than shifting it.
				if (this.BaseGet(index) != null)
				{
					this.BaseRemoveAt(index);
				}

				// This calls the index-based BaseAdd of the base class, not the single-argument
				// override above.
				BaseAdd(index, value);
			}
		}

		/// <summary>
		/// Accès à l'élément par la clé dans l'ensemble.
		/// </summary>
		/// <param name="name">clé de l'élément à récupérer</param>
		/// <returns>élément à la clé correspondant</returns>
		/// <value>T.</value>
		public new T this[string name]
		{
			// Returns null when no item has this key, because the cast of a null BaseGet result
			// passes.
			get { return (T)this.BaseGet(name); }
		}

		/// <summary>
		/// Indexes the of.
		/// </summary>
		/// <param name="url">The URL.</param>
		/// <returns>System.Int32.</returns>
		public int IndexOf(T url)
		{
			return BaseIndexOf(url);
		}

		/// <summary>
		/// Added the specified child.
		/// </summary>
		/// <param name="child">The child.</param>
		public void Add(T child)
		{
			BaseAdd(child);
		}

		/// <summary>
		/// Removes the specified child.
		/// </summary>
		/// <param name="child">The child.</param>
		public void Remove(T child)
		{
			// Removal goes by key, but only after confirming that this very element is in the
			// collection. A different instance with the same key is not removed.
			if (BaseIndexOf(child) >= 0)
			{
				BaseRemove(child.Key());
			}
		}

		/// <summary>
		/// Removes at.
		/// </summary>
		/// <param name="index">The index.</param>
		public void RemoveAt(int index)
		{
			BaseRemoveAt(index);
		}

		/// <summary>
		/// Removes the specified name.
		/// </summary>
		/// <param name="name">The name.</param>
		public void Remove(string name)
		{
			BaseRemove(name);
		}

		/// <summary>
		/// Clears this instance.
		/// </summary>
		public void Clear()
		{
			BaseClear();
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>An <see cref="T:System.Collections.Generic.IEnumerator`1" /> that can be used to iterate through the collection.</returns>
		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			// Wraps the non-generic enumerator so the collection can be used as IEnumerable<T>.
			// Each item is cast to TItem when it is read.
			return new WrapperEnumerator<T>(GetEnumerator());
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate through the collection.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Class WrapperEnumerator.
		/// </summary>
		/// <typeparam name="TItem">The type of the t item.</typeparam>
		private class WrapperEnumerator<TItem> : IEnumerator<TItem>
		{
			/// <summary>
			/// The wrapped
			/// </summary>
			private IEnumerator _wrapped;

			/// <summary>
			/// Initializes a new instance of the <see cref="WrapperEnumerator{TItem}"/> class.
			/// </summary>
			/// <param name="wrapped">The wrapped.</param>
			public WrapperEnumerator(IEnumerator wrapped)
			{
				_wrapped = wrapped;
			}

			/// <summary>
			/// Gets the element in the collection at the current position of the enumerator.
			/// </summary>
			/// <returns>The element in the collection at the current position of the enumerator.</returns>
			/// <value>The current.</value>
			public TItem Current
			{
				get
				{
					return (TItem)_wrapped.Current;
				}
			}

			/// <summary>
			/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
			/// </summary>
#pragma warning disable CA1063 // Implement IDisposable Correctly
			public void Dispose()
#pragma warning restore CA1063 // Implement IDisposable Correctly
			{
				// The base enumerator may not be disposable, so Dispose only forwards the call
				// when it is.
				IDisposable wrapped = _wrapped as IDisposable;
				if (wrapped != null)
				{
					wrapped.Dispose();
				}
			}

			/// <summary>
			/// Gets the current element in the collection.
			/// </summary>
			/// <returns>The current element in the collection.</returns>
			/// <value>The current.</value>
			object IEnumerator.Current
			{
				get
				{
					return _wrapped.Current;
				}
			}

			/// <summary>
			/// Advances the enumerator to the next element of the collection.
			/// </summary>
			/// <returns>true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.</returns>
			/// <exception cref="T:System.InvalidOperationException">The collection was modified after the enumerator was created. </exception>
			public bool MoveNext()
			{
				return _wrapped.MoveNext();
			}

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
			/// </summary>
			/// <exception cref="T:System.InvalidOperationException">The collection was modified after the enumerator was created. </exception>
			public void Reset()
			{
				_wrapped.Reset();
			}
		}
	}
}
