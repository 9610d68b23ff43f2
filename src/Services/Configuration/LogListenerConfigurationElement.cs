#region Using directives

using System;
using System.Configuration;
using System.Diagnostics;
using System.Xml;

using Ixriren.Framework.Configuration;

#endregion

namespace Ixriren.Framework.Services.Configuration
{
	/// <summary>
	/// Configuration Element pour les composants listener.
	/// </summary>
	public class LogListenerConfigurationElement : NamedConfigurationElement
	{
		#region Attributes

		/// <summary>
		/// startElement dans le fichier XML de conf.
		/// </summary>
		private string _startElement;
		#endregion

		#region Constructors

		/// <summary>
		///  Constructor, with default element name
		/// </summary>
		public LogListenerConfigurationElement()
		{
			// Default tag for serialization; derived elements replace it, for example with "mail".
			_startElement = "add";
		}

		/// <summary>
		/// Constructor, with startElement name option.
		/// Used to support derived configurationCollections
		/// </summary>
		/// <param name="startElement"></param>
		public LogListenerConfigurationElement(string startElement)
			: this()
		{
			// The base constructor runs first, so this value replaces the "add" default.
			_startElement = startElement;
		}
		#endregion

		#region Proprits

		/// <summary>
		/// Type of listener.
		/// </summary>
		[ConfigurationProperty("type", IsRequired = false, DefaultValue = null)]
		public virtual string TypeName
		{
			get { return (string)this["type"]; }
			set { this["type"] = value; }
		}

		/// <summary>
		/// Initialize data.
		/// </summary>
		[ConfigurationProperty("initializeData", DefaultValue = "")]
		public string InitializeData
		{
			get { return (string)this["initializeData"]; }
			set { this["initializeData"] = value; }
		}

		/// <summary>
		/// Log file output flag.
		/// </summary>
		[ConfigurationProperty("traceOutputOptions", IsRequired = false, DefaultValue = TraceOptions.Timestamp | TraceOptions.ThreadId | TraceOptions.DateTime)]
		public TraceOptions TraceOutputOptions
		{
			// Defaults to Timestamp, ThreadId and DateTime together.
			get { return (TraceOptions)this["traceOutputOptions"]; }
			set { this["traceOutputOptions"] = value; }
		}

		/// <summary>
		/// Indicate if directory creation is required.
		/// </summary>
		[ConfigurationProperty("createDirectory", IsRequired = false, DefaultValue = false)]
		public bool CreateDirectory
		{
			get { return (bool)this["createDirectory"]; }
			set { this["createDirectory"] = value; }
		}

		[ConfigurationProperty("rolling", IsRequired = false, DefaultValue = false)]
		public bool Rolling
		{
			get { return (bool)this["rolling"]; }
			set { this["rolling"] = value; }
		}

		/// <summary>
		/// 20971520 bytes is 20 × 1024 × 1024, which is 20 MB.
		/// </summary>
		[ConfigurationProperty("maxFileSize", IsRequired = false, DefaultValue = 20971520L)]
		public long MaxFileSize
		{
			get { return (long)this["maxFileSize"]; }
			set { this["maxFileSize"] = value; }
		}

		/// <summary>
		/// Defaults to 5 when the attribute is missing.
		/// </summary>
		[ConfigurationProperty("maxBackups", IsRequired = false, DefaultValue = 5)]
		public int MaxBackups
		{
			get { return (int)this["maxBackups"]; }
			set { this["maxBackups"] = value; }
		}
		#endregion

		#region Protected

		/// <summary>
		/// The null-writer call only checks whether anything would be written, so no empty start
		/// tag is ever emitted.
		/// </summary>
		protected override bool SerializeElement(XmlWriter writer, bool serializeCollectionKey)
		{
			bool ret = false;

			// Non-collection serialization, should go to <add ...> </add> element
			if (base.SerializeElement(null, false))
			{
				if (writer != null)
				{
					// Each listener is wrapped in its own tag ("add" or "mail") so that the
					// collection can read it back.
					writer.WriteStartElement(_startElement);
					ret |= base.SerializeElement(writer, false);
					writer.WriteEndElement();
				}
				else
					ret |= base.SerializeElement(writer, false);
			}
			return ret;
		}

		/// <summary>
		/// Overrides must call this base method so that TraceOutputOptions is always applied.
		/// </summary>
		protected internal virtual void Initialize(TraceListener traceListenerInstance)
		{
			// pour les classes drives, il suffit d'surcharger cette mthode, le nom du parametre doit
			// alors tre correct evidemment, pour gagner du temps
			// dans le config : <add initializeData ...., name="***" ....

			if (traceListenerInstance == null)
				throw new ArgumentNullException("traceListenerInstance");

			// Pour tous : appeler toujours l'implmentation de base
			traceListenerInstance.TraceOutputOptions = this.TraceOutputOptions;
		}
		#endregion
	}
}
