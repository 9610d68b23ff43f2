/*
 * Immutable node in a health tree: a name, a free-text comment, a status, and child healths that
 * can nest further. The shorter constructor chains to the full one with an empty sequence, so a
 * leaf never carries a null child list. The private setters keep every property fixed once the
 * object is built.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixriren.Framework.Services.Monitoring
{
	/// <summary>
	/// Health of a feature.
	/// </summary>
	public class FeatureHealth : IFeatureHealth
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FeatureHealth"/> type.
		/// </summary>
		/// <param name="name">Name of the feature</param>
		/// <param name="comment">Comment</param>
		/// <param name="status">Status of the health of the feature.</param>
		public FeatureHealth(string name, string comment, FeatureHealthStatus status)
			: this(name, comment, status, Enumerable.Empty<IFeatureHealth>())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FeatureHealth"/> type.
		/// </summary>
		/// <param name="name">Name of the feature</param>
		/// <param name="comment">Comment</param>
		/// <param name="status">Status of the health of the feature.</param>
		/// <param name="subFeaturesHealth">Health of the sub-features of the feature.</param>
		public FeatureHealth(string name, string comment, FeatureHealthStatus status, IEnumerable<IFeatureHealth> subFeaturesHealth)
		{
			// The sub-feature sequence is stored as given, not copied. A lazy or mutable source is
			// therefore read again on each enumeration of SubFeaturesHealth, and callers wanting a
			// fixed snapshot pass an array.
			Name = name;
			Comment = comment;
			Status = status;
			SubFeaturesHealth = subFeaturesHealth;
		}

		/// <summary>
		/// Comment associated to the health.
		/// </summary>
		public string Comment { get; private set; }

		/// <summary>
		/// Name of the feature.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Status of the health of the feature.
		/// </summary>
		public FeatureHealthStatus Status { get; private set; }

		/// <summary>
		/// Health of the sub-features of the feature.
		/// </summary>
		public IEnumerable<IFeatureHealth> SubFeaturesHealth { get; private set; }
	}
}
