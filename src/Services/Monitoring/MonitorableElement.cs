#region Using Directives
using System;
#endregion

namespace Ixriren.Framework.Services.Monitoring
{
	/// <summary>
	/// MonitorableElement class provides a base implementation of IMonitorable, and can be derived to
	/// add monitoring functionality to an element.
	/// </summary>
	public abstract class MonitorableElement
		: Ixriren.Framework.Services.IMonitorable, Ixriren.Framework.Services.Monitoring.IHealthMonitorable
	{
		#region Sealed internal types

		/// <summary>
		/// Code analysis recognizes this marker by its name, so a parameter carrying it counts as
		/// checked once it has been passed to Check.CheckIsNotNull.
		/// </summary>
		internal sealed class ValidatedNotNullAttribute : Attribute
		{
		}

		#endregion

		/// <summary>
		/// This is null whenever monitoring is stopped. It is replaced as a whole on start and
		/// never changed in place.
		/// </summary>
		private System.Collections.Generic.IDictionary<string, System.Func<object>> _monitorableFunctions;
		private bool _isMonitoring;

		#region IMonitorable Implementation

		Ixriren.Framework.Services.Monitoring.IFeatureHealth Ixriren.Framework.Services.Monitoring.IHealthMonitorable.Health
		{
			get
			{
				return Health;
			}
		}
			
		#region IMonitorable

		object
			Ixriren.Framework.Services.IMonitorable.GetAttributeValue(string attributeName)
		{
			return GetAttributeValue(attributeName);
		}

		System.Collections.Generic.IDictionary<string, object>
			Ixriren.Framework.Services.IMonitorable.GetAttributeValues
			(System.Collections.Generic.IEnumerable<string> attributeNames)
		{
			return GetAttributeValues(attributeNames);
		}

		/// <summary>
		/// Gets all the monitorable metadata for this Monitorable instance.
		/// </summary>
		/// <value>
		/// The monitorable metadata [Key=attribute name, Value=attribute type].
		/// </value>
		System.Collections.Generic.IDictionary<string, Type>
			Ixriren.Framework.Services.IMonitorable.MonitoringMetadata
		{
			get
			{
				return MonitoringMetadata;
			}
		}

		void Ixriren.Framework.Services.IMonitorable.StartMonitoring()
		{
			StartMonitoring();
		}

		void Ixriren.Framework.Services.IMonitorable.StopMonitoring()
		{
			StopMonitoring();
		}
		#endregion

		#endregion

		#region Monitoring

		/// <summary>
		/// Indicates whether the element is under monitoring.
		/// </summary>
		protected bool IsMonitoring
		{
			get
			{
				return _isMonitoring;
			}
		}

		/// <summary>
		/// Indicates the health status of the element.
		/// </summary>
		protected virtual Ixriren.Framework.Services.Monitoring.IFeatureHealth Health
		{
			get
			{
				// By default an element reports Success under its own type name. Derived classes
				// override this to report a real state.
				return new Ixriren.Framework.Services.Monitoring.FeatureHealth(GetType().Name, string.Empty, Ixriren.Framework.Services.Monitoring.FeatureHealthStatus.Success);
			}
		}

		/// <summary>
		/// Gets all the monitorable metadata for this Monitorable instance.
		/// </summary>
		/// <value>
		/// The monitorable metadata [Key=attribute name, Value=attribute type].
		/// </value>
		protected System.Collections.Generic.IDictionary<string, Type> MonitoringMetadata
		{
			get
			{
				// A new dictionary is built on every read, so callers may change it without
				// touching the element.
				System.Collections.Generic.IDictionary<string, Type> monitorableAttributes =
					new System.Collections.Generic.Dictionary<string, Type>();

				GetMonitorableAttributes(monitorableAttributes);

				return monitorableAttributes;
			}
		}

		/// <summary>
		/// Gets the value for the specified monitorable attribute.
		/// </summary>
		/// <param name="attributeName">The attribute name.</param>
		/// <returns>The value for the specified monitorable attribute.</returns>
		/// <exception cref="MonitoringException">
		/// Thrown if and only if
		/// <list type="bullet">
		/// <item>monitoring has not been started.</item>
		/// <item>the underlying monitorable function throw exceptions that have not been handled.</item>
		/// </list>
		/// </exception>
		protected object GetAttributeValue(string attributeName)
		{
			if (!IsMonitoring) { throw Monitoring.MonitoringException.Create_MonitoringNotStarted(); }

			// The field is read once into a local so that a StopMonitoring call setting it to null
			// cannot take effect between the null check and the lookup.
			System.Collections.Generic.IDictionary<string, Func<object>> funcs = _monitorableFunctions;

			// A null name returns null here because a dictionary lookup with a null key would
			// throw.
			if (funcs != null && attributeName != null)
			{
				return TryMonitorGetValue(funcs, attributeName);
			}
			// This is also reached inside OnStartMonitoring, where IsMonitoring is already true
			// but the functions are not yet published.
			return null;
		}

		/// <summary>
		/// Gets the values for the specified monitorable attributes.
		/// </summary>
		/// <param name="attributeNames">The attribute names.</param>
		/// <returns>The values for the specified monitorable attributes [Key=attribute name, Value=attribute value].</returns>
		/// <exception cref="MonitoringException">
		/// Thrown if and only if
		/// <list type="bullet">
		/// <item>monitoring has not been started.</item>
		/// <item>the underlying monitorable function throw exceptions that have not been handled.</item>
		/// </list>
		/// </exception>
		protected System.Collections.Generic.IDictionary<string, object>
			GetAttributeValues(System.Collections.Generic.IEnumerable<string> attributeNames)
		{
			if (!IsMonitoring) { throw Monitoring.MonitoringException.Create_MonitoringNotStarted(); }

			System.Collections.Generic.IDictionary<string, object> monitoringAttributes =
				new System.Collections.Generic.Dictionary<string, object>();

			System.Collections.Generic.IDictionary<string, Func<object>> funcs = _monitorableFunctions;

			if (funcs != null && attributeNames != null)
			{
				foreach (string attributeName in attributeNames)
				{
					// The indexer is used so that duplicate names overwrite each other instead of
					// throwing. An unknown name maps to null, and a null name in the sequence
					// throws from the lookup.
					monitoringAttributes[attributeName] = TryMonitorGetValue(funcs, attributeName);
				}
			}

			return monitoringAttributes;
		}

		/// <summary>
		/// Starts monitoring.
		/// </summary>
		/// <exception cref="MonitoringException">Thrown if and only if monitoring has already been started.</exception>
		protected void StartMonitoring()
		{
			if (_isMonitoring) { throw Monitoring.MonitoringException.Create_MonitoringStarted(); }

			// The flag is set before OnStartMonitoring runs. If that callback throws, the element
			// stays flagged as monitoring with no functions, and only StopMonitoring clears the
			// flag.
			_isMonitoring = true;

			System.Collections.Generic.IDictionary<string, Func<object>> monitorableFunctions =
				new System.Collections.Generic.Dictionary<string, Func<object>>();

			OnStartMonitoring(monitorableFunctions);

			// The functions are published only after the derived class has filled the dictionary,
			// so readers never see a partly built map.
			_monitorableFunctions = monitorableFunctions;
		}

		/// <summary>
		/// Stops monitoring.
		/// </summary>
		/// <exception cref="MonitoringException">Thrown if and only if monitoring has not been started.</exception>
		protected void StopMonitoring()
		{
			if (!_isMonitoring) { throw Monitoring.MonitoringException.Create_MonitoringNotStarted(); }

			// OnStopMonitoring runs while the functions and the flag are still in place, so it can
			// still read attribute values.
			OnStopMonitoring();

			_monitorableFunctions = null;
			_isMonitoring = false;
		}

		/// <summary>
		/// Inheritors must add the metadata for their monitorable attributes to the specified IDictionary.
		/// </summary>
		/// <param name="monitorableAttributes">The monitorable attributes.</param>
		/// <remarks>
		/// Inheritors should always validate 'Check.CheckIsNotNull&lt;System.Collections.Generic.IDictionary&lt;string, Type&gt;&gt;(monitorableAttributes, () => Check.ThrowNull("monitorableAttributes"));' on 'monitorableAttributes'.
		/// </remarks>
		protected virtual void GetMonitorableAttributes
			([Ixriren.Framework.Services.Monitoring.MonitorableElement.ValidatedNotNullAttribute]
			System.Collections.Generic.IDictionary<string, Type> monitorableAttributes)
		{
			Check.CheckIsNotNull<System.Collections.Generic.IDictionary<string, Type>>
				(monitorableAttributes, () => Check.ThrowNull("monitorableAttributes"));
		}

		/// <summary>
		/// Inheritors must map their monitorable attributes to Funcs to get the monitoring values.
		/// </summary>
		/// <param name="monitorableFunc">The monitorable functions [Key=attribute name, Value=attribute value].</param>
		/// <remarks>
		/// Inheritors should always validate 'Check.CheckIsNotNull&lt;System.Collections.Generic.IDictionary&lt;string, Func&lt;System.Object&gt;&gt;&gt;(monitorableFunc, () => Check.ThrowNull("monitorableFunc"));' on 'monitorableFunc'.
		/// </remarks>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
		protected virtual void OnStartMonitoring
			([Ixriren.Framework.Services.Monitoring.MonitorableElement.ValidatedNotNullAttribute]
			System.Collections.Generic.IDictionary<string, Func<object>> monitorableFunc)
		{
			Check.CheckIsNotNull<System.Collections.Generic.IDictionary<string, Func<object>>>
				(monitorableFunc, () => Check.ThrowNull("monitorableFunc"));
		}

		/// <summary>
		/// This method is called when StopMonitoring is invoked.
		/// </summary>
		protected virtual void OnStopMonitoring()
		{
		}

		/// <summary>
		/// A missing name returns null, which callers cannot tell apart from a function that
		/// returned null. Any exception from a function is wrapped with the element type and the
		/// attribute name.
		/// </summary>
		private object TryMonitorGetValue
			(System.Collections.Generic.IDictionary<string, Func<object>> funcs
			, System.String attributeName)
		{
			object attributeValue;
			Func<object> func;
			if (funcs.TryGetValue(attributeName, out func))
			{
				try
				{
					attributeValue = func();
				}
				catch (Exception e)
				{
					throw Monitoring.MonitoringException.Create_GetAttributeValueError(GetType(), attributeName, e);
				}
			}
			else
			{
				return null;
			}
			return attributeValue;
		}
		#endregion
	}
}
