/*
 * Data-contract form of a feature health tree, with settable properties so WCF can fill them when
 * deserializing. Sub-features are held as an array of the same type. The explicit IFeatureHealth
 * member exposes that array through the shared interface.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixriren.Framework.Services.Monitoring
{
	/// <summary>
	/// Serializable object representing the health of a feature remotely.
	/// </summary>
	[DataContract]
	public class RemoteFeatureHealth : IFeatureHealth
	{
		/// <summary>
		/// Comment associated to the health
		/// </summary>
		[DataMember]
		public string Comment { get; set; }

		/// <summary>
		/// Name of the feature
		/// </summary>
		[DataMember]
		public string Name { get; set; }

		/// <summary>
		/// Status of the health of the feature.
		/// </summary>
		[DataMember]
		public FeatureHealthStatus Status { get; set; }

		/// <summary>
		/// Health of the sub-features of the feature.
		/// </summary>
		[DataMember]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "WCF supports only arrays for collections")]
		public RemoteFeatureHealth[] SubFeaturesHealth { get; set; }

		/// <summary>
		/// Health of the sub-features of the feature.
		/// </summary>
		IEnumerable<IFeatureHealth> IFeatureHealth.SubFeaturesHealth
		{
			// Cast only retypes elements that are already RemoteFeatureHealth instances, so local
			// code can walk a remote tree exactly like a local one.
			get { return SubFeaturesHealth.Cast<IFeatureHealth>(); }
		}
	}
}
