/*
 * Holds the mail settings of a trace listener declared with a mail element inside a listeners
 * collection, and copies them onto a created TraceListener. LogListenerConfigurationCollection
 * builds this element for mail entries and fills it through MyDeserializeElement. Initialize then
 * applies the base output options and copies each mail property by name, through reflection, onto
 * the listener, so the property names here must match those on the listener type.
 */
using System.Configuration;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using Ixriren.Framework.Configuration;

namespace Ixriren.Framework.Services.Configuration
{
	/// <summary>
	/// <see cref="MailLogListenerConfigurationElement"/> is a wrapper
	/// of all mail properties of Ixriren.Framework.Common.Diagnostics.MailTraceListener (that extends System.Diagnostics.TraceListener).
	/// it has to work with ConfigurationElement stuff.
	/// </summary>
	public class MailLogListenerConfigurationElement : LogListenerConfigurationElement
	{
		#region Constructors

		/// <summary>
		/// Passes mail as the start element, so serialization writes this element back under a mail
		/// tag instead of add.
		/// </summary>
		public MailLogListenerConfigurationElement()
			: base("mail")
		{
		}

		internal MailLogListenerConfigurationElement(string startElement)
			: base(startElement)
		{
		}

		internal void MyDeserializeElement(XmlReader reader)
		{
			// Exposes the protected DeserializeElement to the collection; false reads every
			// attribute, not only the collection key.
			this.DeserializeElement(reader, false);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Overrides the base property only to supply a default listener type name, used when the
		/// mail element omits type.
		/// </summary>
		[ConfigurationProperty("type", IsRequired = false, DefaultValue = "Ixriren.Framework.Diagnostics.MailTraceListener, Ixriren.Framework.Common")]
		public override string TypeName
		{
			get { return (string)this["type"]; }
			set { this["type"] = value; }
		}


		[ConfigurationProperty("toAddress")]
		public string ToAddress
		{
			get { return (string)this["toAddress"]; }
			set { this["toAddress"] = value; }
		}

		[ConfigurationProperty("fromAddress")]
		public string FromAddress
		{
			get { return (string)this["fromAddress"]; }
			set { this["fromAddress"] = value; }
		}

		[ConfigurationProperty("smtpPort", DefaultValue = 25)]
		public int SmtpPort
		{
			get { return (int)this["smtpPort"]; }
			set { this["smtpPort"] = value; }
		}

		[ConfigurationProperty("smtpServer", DefaultValue = "127.0.0.1")]
		public string SmtpServer
		{
			get { return (string)this["smtpServer"]; }
			set { this["smtpServer"] = value; }
		}

		[ConfigurationProperty("subjectLineStarter")]
		public string SubjectLineStarter
		{
			get { return (string)this["subjectLineStarter"]; }
			set { this["subjectLineStarter"] = value; }
		}

		[ConfigurationProperty("includeEnvironmentInfo")]
		public bool IncludeEnvironmentInfo
		{
			get { return (bool)this["includeEnvironmentInfo"]; }
			set { this["includeEnvironmentInfo"] = value; }
		}
		#endregion

		#region Override

		protected internal override void Initialize(TraceListener traceListenerInstance)
		{
			// The base call throws on a null listener and sets TraceOutputOptions first, so the
			// copies below always receive a listener.
			base.Initialize(traceListenerInstance);

			// Initialisation des proprits du listener mail (les noms dans les diffrentes classes doivent concorder)
			TryGetPut(this, "SmtpPort", traceListenerInstance);
			TryGetPut(this, "SmtpServer", traceListenerInstance);
			TryGetPut(this, "SubjectLineStarter", traceListenerInstance);
			TryGetPut(this, "ToAddress", traceListenerInstance);
			TryGetPut(this, "FromAddress", traceListenerInstance);
			TryGetPut(this, "IncludeEnvironmentInfo", traceListenerInstance);
		}

		/// <summary>
		/// Recopie une proprit de la source vers l'cible, en utilisant la Reflection pour accder aux proprits
		/// </summary>        
		private static void TryGetPut(MailLogListenerConfigurationElement source, string propName, TraceListener listener)
		{
			if (listener != null)
			{
				// Looks up a public property of the same name on both objects; if either side
				// lacks it, that property is skipped without error.
				PropertyInfo piSource = source.GetType().GetProperty(propName);
				PropertyInfo pi = listener.GetType().GetProperty(propName);

				if (pi != null && piSource != null)
				{
					// A failing set, for example a type mismatch between the two properties, is
					// caught and written to Trace as an error instead of aborting Initialize, so
					// the remaining properties are still copied.
					ExceptionHelper.TryCatch(
						() => pi.SetValue(listener, piSource.GetValue(source, null), null),
						ex => Trace.TraceError("unable to assign properties from MailLogSourceListener to TraceListener : {0}", ex));
				}
			}
		}
		#endregion
	}
}
