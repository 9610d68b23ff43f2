using System;
using System.Xml;

namespace Ixriren.Framework.Services.Configuration
{
	internal class XmlUtils
	{
		/// <summary>
		/// Returns false only when the path cannot be resolved or built; otherwise the node content
		/// is set and true is returned.
		/// </summary>
		public static bool SetXmlValue(XmlDocument doc, string subPath, string value)
		{
			XmlNode node = doc.SelectSingleNode(subPath);

			//	Si le noeud n'existe pas, nous allons nous le créer.
			if (node == null)
			{
				node = doc;
				// Each missing step is created in turn. For example, "a/b[@k='v']/@x" creates
				// element b with attribute k set to v under a, then attribute x on b.
				foreach (string step in subPath.Split('/'))
				{
					XmlNode tmp = node.SelectSingleNode(step);
					if (tmp == null)
					{
						//	Création d'un attribut
						if (step.StartsWith("@", StringComparison.Ordinal))
						{
							node.Attributes.Append(doc.CreateAttribute(string.Empty, step.Substring(1), string.Empty));
							tmp = node.SelectSingleNode(step);
						}
						//	Création d'un élement avec un noeud fils attribut
						else if (step.Contains("[@"))
						{
							// Splitting "b[@k='v']" on these characters gives "b", "", "k", "",
							// "v", "']", so the values used are at index 0, 2 and 4.
							string[] tmpNode = step.Split('[', '@', '=', '\'');

							//	Création du noeud
							string nodeName = tmpNode[0];
							//	Le nom de l'attribut
							string nodeAttribute = tmpNode[2];
							//	Valeur de l'attribut
							string attributeValue = tmpNode[4];

							tmp = node.AppendChild(doc.CreateElement(nodeName));

							//	Création de l'attribut
							tmp.Attributes.Append(doc.CreateAttribute(string.Empty, nodeAttribute, string.Empty)).InnerXml = attributeValue;
						}

						//	Création d'un élement
						else
						{
							node.AppendChild(doc.CreateElement(step));
							tmp = node.SelectSingleNode(step);

						}
					}
					node = tmp;
				}
			}

			if (node != null)
			{
				try
				{
					//	Nous modifions la valeur
					node.InnerXml = value;
				}
				catch (Exception ex)
				{
					// Only paths that contain an attribute step turn a failure into a
					// configuration exception; any other failure is rethrown unchanged.
					if (subPath.Contains("@"))
						throw ConfigurationException.Create_EX_INVALID_ATTRIBUTE_VALUE_CAUSE(ex);
					throw;
				}

				return true;
			}
			return false;
		}
	}
}
