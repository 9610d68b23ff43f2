/*
 * Validates an XML file or reader against an XSD and gathers problems as line-tagged items instead
 * of throwing. Check reads the schema first and stops if it has errors, then reads the whole XML
 * through a validating reader. Both stages add to shared error and warning lists that the result
 * exposes, and the HasErrors and HasWarnings flags are set from those lists on every exit. Other
 * failures are wrapped in a framework exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace Ixriren.Framework.Xml
{
	public static class XmlSchemaValidator
	{
		/// <summary>
		/// A null array is skipped; otherwise each path, a null one included, must name an existing
		/// file.
		/// </summary>
		private static void CheckFileExists(params string[] filePaths)
		{
			if (filePaths != null)
			{
				foreach (string filePath in filePaths)
				{
					if (!File.Exists(filePath))
					{
						throw new CbpException(CbpExceptionID.FILE_NOT_FOUND, "xmlSchemaValidator", new[] { filePath });
					}
				}
			}
		}

		public static XmlSchemaValidatorResult Check(string xsdPath, string xmlPath)
		{
			CheckFileExists(xsdPath, xmlPath);

			using (XmlTextReader xsd = new XmlTextReader(xsdPath))
			using (XmlTextReader xml = new XmlTextReader(xmlPath))
			{
				// A null resolver stops both readers from fetching external resources such as DTDs
				// or included schemas.
				xsd.XmlResolver = null;
				xml.XmlResolver = null;
				return XmlSchemaValidator.Check(xsd, xml);
			}
		}

		public static XmlSchemaValidatorResult Check(XmlTextReader xsd, XmlReader xml)
		{
			Ixriren.Framework.Check.ArgumentNotNull(xsd, "xsd");
			Ixriren.Framework.Check.ArgumentNotNull(xml, "xml");

			XmlSchemaValidatorResult result = new XmlSchemaValidatorResult();
			List<XmlSchemaValidatorResultItem> errors = new List<XmlSchemaValidatorResultItem>();
			List<XmlSchemaValidatorResultItem> warnings = new List<XmlSchemaValidatorResultItem>();
			result.Errors = errors;
			result.Warnings = warnings;

			try
			{
				// The schema reader's current line and position serve as the location of each
				// schema problem.
				XmlSchema schema = XmlSchema.Read(xsd, delegate(object sender, ValidationEventArgs e)
				{
					XmlSchemaValidatorResultItem item = new XmlSchemaValidatorResultItem
					{
						LineNumber = xsd.LineNumber,
						LinePosition = xsd.LinePosition,
						Message = e.Message,
						Target = "XSD",
					};

					(e.Severity == XmlSeverityType.Error ? errors :
						warnings).Add(item);
				});

				// An XSD with errors ends the check before the XML is read; the finally block
				// still sets the flags.
				if (errors.Count > 0)
				{
					return result;
				}

				// set up the validation
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.ValidationType = ValidationType.Schema;
				settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
				settings.Schemas.Add(schema);
				settings.ValidationEventHandler += delegate(object sender, ValidationEventArgs e)
				{
					XmlSchemaValidatorResultItem item = new XmlSchemaValidatorResultItem
					{
						LineNumber = e.Exception.LineNumber,
						LinePosition = e.Exception.LinePosition,
						Message = e.Message,
						Target = "XML",
					};

					(e.Severity == XmlSeverityType.Error ? errors :
						warnings).Add(item);
				};

				// run the validation
				using (XmlReader reader = XmlReader.Create(xml, settings))
				{
					try
					{
						// Reading to the end is what drives validation, since the handler is
						// called as nodes are read.
						while (reader.Read())
						{
						}
					}
					catch (XmlException exception)
					{
						XmlSchemaValidatorResultItem item = new XmlSchemaValidatorResultItem
						{
							LineNumber = exception.LineNumber,
							LinePosition = exception.LinePosition,
							Message = exception.Message,
							Target = "XML",
						};
						// Malformed XML stops the read at the first XmlException, which is
						// recorded as one more error.
						errors.Add(item);
					}
				}
			}
			catch (Exception ex)
			{
				// Any other failure surfaces as a framework exception, with the original kept as
				// the inner exception.
				throw new CbpException(CbpExceptionID.XmlSchemaValidator_ERROR, "XmlSchemaValidator.Check", ex);
			}
			finally
			{
				result.HasWarnings = warnings.Count > 0;
				result.HasErrors = errors.Count > 0;
			}

			return result;
		}
	}

	public class XmlSchemaValidatorResultItem
	{
		public string Target
		{
			get;
			set;
		}

		public string Message
		{
			get;
			internal set;
		}

		public int LineNumber
		{
			get;
			internal set;
		}

		public int LinePosition
		{
			get;
			internal set;
		}
	}

	public class XmlSchemaValidatorResult
	{
		public bool HasWarnings
		{
			get;
			internal set;
		}

		public bool HasErrors
		{
			get;
			internal set;
		}

		public IEnumerable<XmlSchemaValidatorResultItem> Warnings
		{
			get;
			internal set;
		}

		public IEnumerable<XmlSchemaValidatorResultItem> Errors
		{
			get;
			internal set;
		}
	}
}
