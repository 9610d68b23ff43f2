#region Using directives

using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;

using Ixriren.Framework.Configuration;

#endregion

namespace Ixriren.Framework.Services.Configuration
{
	/// <summary>
	/// Section permettant de configurer le recyclage des Host.<br/>
	/// 
	/// </summary>
	public class ComponentRecyclingConfigurationSection : ConfigurationSection
	{
		#region Properties

		/// <summary>
		/// Indique si le recyclage des host est gr par l'application (via PeriodicRecycler)
		/// </summary>
		[ConfigurationProperty("selfManagedRecycling", DefaultValue = false)]
		public bool SelfManagedRecycling
		{
			// Defaults to false when the attribute is missing.
			get { return (bool)this["selfManagedRecycling"]; }
			set { this["selfManagedRecycling"] = value; }
		}

		/// <summary>
		/// Jour de la semaine  partir duquel le recyclage doit se faire
		/// </summary>
		[ConfigurationProperty("dayOfWeek", DefaultValue = RecyclingDayOfWeek.AllDays)]
		public RecyclingDayOfWeek DayOfWeek
		{
			// Defaults to RecyclingDayOfWeek.AllDays, so with no attribute there is no day
			// restriction.
			get { return (RecyclingDayOfWeek)this["dayOfWeek"]; }
			set { this["dayOfWeek"] = value; }
		}

		/// <summary>
		/// Heure de la journe  partir de laquelle le recyclage doit se faire
		/// </summary>
		[ConfigurationProperty("hourOfDay", DefaultValue = (byte)3 )]
		public byte HourOfDay
		{
			// Stored as a byte, so values above 255 fail when the configuration is parsed; the
			// default is 3.
			get { return (byte)this["hourOfDay"]; }
			set { this["hourOfDay"] = value; }
		}

		#endregion
	}
}
