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
	/// Configuration collection for listener component (TraceListener)
	/// </summary>
	/// <remarks>
	/// To support custom initialization data, this class recognizes "mail" elements in addition to "add" elements.
	/// Sample code in the config file : <br/>
	///   &lt;logging&gt;<br/>
	///     &lt;sources&gt;<br/>
	///       &lt;source name="MailOnce"&gt;<br/>
	///         &lt;listeners&gt;<br/>
	///           &lt;mail&gt;<br/>
	///             &lt;add initializeData="alerts@mail.example" name="toAddress" /&gt;<br/>
	///           &lt;/mail&gt;<br/>
	///         &lt;/listeners&gt;<br/>
	///       &lt;/source&gt;<br/>
	///     &lt;/sources&gt;<br/>
	///   &lt;/logging&gt;
	/// </remarks>
	public class LogListenerConfigurationCollection : ConfigurationElementCollection<LogListenerConfigurationElement>
	{
		#region Attributs

		/// <summary>
		/// Set by GetElementKey.
		/// </summary>
		private bool _isMailListener;
		#endregion

		#region Constructor
		public LogListenerConfigurationCollection()
		{
		}
		#endregion

		#region Overrides

		protected override object GetElementKey(ConfigurationElement element)
		{
			// Call to this is done in ConfigurationElementCollection.DeserializeElement() after the call to CreateNewElement
			Check.ArgumentNotNull(element, "element");

			// An exact type comparison, so classes derived from
			// MailLogListenerConfigurationElement are not flagged as mail listeners.
			if (element.GetType() == typeof(MailLogListenerConfigurationElement))
			{
				_isMailListener = true;
			}
			else
			{
				_isMailListener = false;
			}

			// The name is the key, so two listeners with the same name collide in the collection.
			return ((LogListenerConfigurationElement)element).Name;
		}

		protected override ConfigurationElement CreateNewElement()
		{
			return new LogListenerConfigurationElement();
		}

		/// <summary>
		/// The element name decides the type.
		/// </summary>
		protected override ConfigurationElement CreateNewElement(string elementName)
		{
			if (!string.Equals(elementName, "mail", StringComparison.OrdinalIgnoreCase))
			{
				return new LogListenerConfigurationElement();
			}

			return new MailLogListenerConfigurationElement();
		}

		protected override string ElementName
		{
			// Empty because element names are recognized by IsElementName and not by a single
			// name.
			get { return string.Empty; }
		}

		protected override bool IsElementName(string elementName)
		{
			Check.ArgumentNotNull(elementName, "elementName");

			// Took from base implementation : internal_ 'BasicMapAlternate'
			bool isElement = false;
			// Matching ignores case, so "Add" and "MAIL" are accepted too.
			switch (elementName.ToUpperInvariant())
			{
				case "ADD":
				case "MAIL": isElement = true; break;

			}
			return isElement;
		}

		public override ConfigurationElementCollectionType CollectionType
		{
			// BasicMapAlternate is the collection type that makes IsElementName be consulted for
			// each child element.
			get { return ConfigurationElementCollectionType.BasicMapAlternate; }
		}

		protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
		{
			// Compared case-sensitively, unlike IsElementName.
			if (elementName == "mail")
			{
				MailLogListenerConfigurationElement myElement = new MailLogListenerConfigurationElement();
				// The element reads its own attributes from the reader, and Add then keys it by
				// name.
				myElement.MyDeserializeElement(reader);
				Add(myElement);
				return true;
			}

			// Else, use base implementation
			return base.OnDeserializeUnrecognizedElement(elementName, reader);
		}
		#endregion
	}
}
