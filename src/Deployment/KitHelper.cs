using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Ixriren.Framework.Xml.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework.Deployment
{
    /// <summary>
    /// The KitHelper class defines a set of operation accessing
    /// to kit.xml file information
    /// </summary>
    internal static class KitHelper
    {
        /// <summary>
        /// Defines the XPath string in the XML file for the PRODUCT element
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string KIT_PRODUCT_PATH = "/DOCUMENT/PRODUCT";

        /// <summary>
        /// Defines the XPath string in the XML file for the DEPENDENCY element
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string DEPENDENCY_PATH = "DEPENDS/DEPEND";

        /// <summary>
        /// Defines the XPath string in the XML file for the INSTALLER element
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string INSTALLER_PATH = "INSTALLERS/INSTALLER";

        /// <summary>
        /// Defines the attribute name of the product identifier
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string KIT_PRODUCT_ID_ATTRIBUTE = "id";

        /// <summary>
        /// Defines the attribute name of the product display name
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string KIT_NAME_ATTRIBUTE = "name";

        /// <summary>
        /// Defines the attribute name of the upgrade code of the product
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string KIT_UPGRADE_CODE_ATTRIBUTE = "upgradecode";

        /// <summary>
        /// Defines the attribute name of the product code of the product
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string KIT_PRODUCT_CODE_ATTRIBUTE = "productcode";

        /// <summary>
        /// Defines the attribute name of the product version of the product
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string KIT_PRODUCT_VERSION_ATTRIBUTE = "productversion";

        /// <summary>
        /// Defines the attribute name of the product distribution
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string KIT_DISTRIBUTION_ATTRIBUTE = "distribution";

        /// <summary>
        /// Defines the attribute name of the product publish status
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string KIT_PUBLISHED_ATTRIBUTE = "published";

        /// <summary>
        /// Defines the attribute name of the MSI file name
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string MSI_FILENAME_ATTRIBUTE = "filename";

        /// <summary>
        /// Defines the attribute name of the MSI file hash value
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string MSI_FILEHASH_ATTRIBUTE = "hash";

        #region IKit Management

        /// <summary>
        /// Gets an IKit definition element from the specified kit.xml file and
        /// specifies whether or not an error occurs during the get operation.
        /// </summary>
        /// <param name="kitFileName">The name of the kit.xml file</param>
        /// <param name="expectedPublished">The state expected for the kit; true for a published kit, false for an unpublished kit, null for no check</param>
        /// <param name="kit">Returns the IKit interface definition</param>
        /// <param name="error">Returns an exception instances if an error occured</param>
        /// <returns>True if operation was successfull, otherwise false if an error occured</returns>
        public static bool TryGetKit(string kitFileName, bool? expectedPublished, out IKit kit, out Exception error)
        {
            // Both out values are cleared first so every early return hands back a null kit. A
            // null error with a false result means the product element was missing or the
            // published state did not match, not that parsing failed.
            kit = null;
            error = null;

            // Only XmlException is converted into a deployment error. File and IO exceptions
            // thrown by XDocument.Load reach the caller unchanged.
            try
            {
                // Load and validate product XML
                XElement xProduct = XDocument.Load(kitFileName, LoadOptions.None).XPathSelectElement(KIT_PRODUCT_PATH);

                // With no PRODUCT element under DOCUMENT the method returns false and leaves error
                // null.
                if (xProduct != null)
                {
                    // Get content of mandatory attributes
                    XAttribute xAttr_Id = xProduct.Attribute(KIT_PRODUCT_ID_ATTRIBUTE);
                    XAttribute xAttr_Name = xProduct.Attribute(KIT_NAME_ATTRIBUTE);
                    XAttribute xAttr_UpgradeCode = xProduct.Attribute(KIT_UPGRADE_CODE_ATTRIBUTE);
                    XAttribute xAttr_ProductCode = xProduct.Attribute(KIT_PRODUCT_CODE_ATTRIBUTE);
                    XAttribute xAttr_ProductVersion = xProduct.Attribute(KIT_PRODUCT_VERSION_ATTRIBUTE);
                    XAttribute xAttr_Distribution = xProduct.Attribute(KIT_DISTRIBUTION_ATTRIBUTE);

                    // Kit is valid when all mandatory attributes are set
                    if (xAttr_Id != null && xAttr_Name != null && xAttr_UpgradeCode != null && xAttr_ProductCode != null && xAttr_ProductVersion != null && xAttr_Distribution != null)
                    {
                        // get the published attribute value if any
                        XAttribute xAttr_Published = (expectedPublished.HasValue ? xProduct.Attribute(KIT_PUBLISHED_ATTRIBUTE) : null);

                        // continue processing only if published state is the expected one
                        if (expectedPublished.HasValue == false || CheckPublished(xAttr_Published, expectedPublished.Value))
                        {
                            // The upgrade code is parsed first, so its error is kept. The product
                            // code and version errors are recorded only while no earlier error has
                            // been set.
                            Guid productUpgradeCode;
                            TryGetGuid(xAttr_UpgradeCode.Value, out productUpgradeCode, out error);

                            // valueError is reused for both later parses, and each one overwrites
                            // it. It is copied into error only when error is still empty, so the
                            // first failure is the one reported.
                            Exception valueError;

                            Guid productCode;
                            if (!TryGetGuid(xAttr_ProductCode.Value, out productCode, out valueError) && error == null)
                                error = valueError;

                            Version productVersion;
                            if (!TryGetVersion(xAttr_ProductVersion.Value, out productVersion, out valueError) && error == null)
                                error = valueError;

                            // Get MSI installer file name and file hash
                            DirectoryInfo kitDirectory = new FileInfo(kitFileName).Directory;

                            // These defaults never reach a Kit, because every path that leaves
                            // them unset also sets error.
                            string productMsiFile = string.Empty;
                            string productMsiFileHash = string.Empty;
                            long productMsiFileSize = 0;

                            // Only the first INSTALLER element is read. Any further installers in
                            // the kit file are ignored.
                            XElement xInstaller = xProduct.XPathSelectElements(INSTALLER_PATH).FirstOrDefault();

                            // The installer checks below assign error unconditionally. A kit is
                            // built only when the GUIDs, the version and the installer reference
                            // all succeed.
                            if (xInstaller != null)
                            {
                                XAttribute xFileName = xInstaller.Attribute(MSI_FILENAME_ATTRIBUTE);

                                if (xFileName != null)
                                {
                                    productMsiFile = xFileName.Value;
                                    // The hash is read as given and stored unchanged. Its absence
                                    // does not fail the kit.
                                    productMsiFileHash = xInstaller.GetAttributeValue<string>(MSI_FILEHASH_ATTRIBUTE);

                                    // The file name is resolved against the directory holding
                                    // kit.xml. For example, "setup.msi" next to
                                    // "C:\Kits\A\kit.xml" becomes "C:\Kits\A\setup.msi".
                                    string productDefaultInstallerPath = Path.Combine(kitDirectory.FullName, productMsiFile);

                                    // Hash is optionnal : we can not be almost sure that is has been correctly generated, and its useful value is not enough
                                    // to be used to trigger an error if it doesn't exists, that's why we don't care about its value

                                    if (File.Exists(productDefaultInstallerPath))
                                    {
                                        // The size is taken from the local file on disk, not from
                                        // the kit description.
                                        productMsiFileSize = new FileInfo(productDefaultInstallerPath).Length;
                                    }
                                    else
                                    {
                                        error = DeploymentException.Create_InvalidInstallerReference(productDefaultInstallerPath);
                                    }
                                }
                                else
                                {
                                    error = DeploymentException.Create_InvalidInstallerDefinition();
                                }
                            }
                            else
                            {
                                error = DeploymentException.Create_InvalidInstallerDefinition();
                            }

                            // MSI File is valid !
                            if (error == null)
                            {
                                // DependentKits is a deferred sequence. Dependencies are resolved
                                // only when a caller enumerates it, so errors in them surface then
                                // rather than here.
                                kit = new Kit()
                                {
                                    ProductId = xAttr_Id.Value,
                                    DisplayName = xAttr_Name.Value,
                                    UpgradeCode = productUpgradeCode,
                                    ProductCode = productCode,
                                    ProductVersion = productVersion,
                                    Distribution = xAttr_Distribution.Value,
                                    MsiFileName = productMsiFile,
                                    MsiFileHash = productMsiFileHash,
                                    MsiFileSize = productMsiFileSize,
                                    DependentKits = GetDependentKits(xProduct, kitDirectory)
                                };

                                // Success !
                                return true;
                            }
                        }
                    }
                    else
                    {
                        // This error is raised when any of the six mandatory PRODUCT attributes is
                        // absent. Empty attribute values still count as present here.
                        error = DeploymentException.Create_InvalidProductDefinition();
                    }
                }
            }
            catch (XmlException xmlException)
            {
                // The file name and the parser message are both carried into the error so the
                // faulty kit.xml can be located.
                error = DeploymentException.Create_InvalidXmlProductDefinition(kitFileName, xmlException.Message, xmlException);
            }

            return false;
        }

        /// <summary>
        /// Returns a value indicating wether the specified kit has
        /// the specified product identifier with the right publish state.
        /// </summary>
        /// <param name="kitFileName">The name of the kit.xml file</param>
        /// <param name="expectedPublished">The state expected for the kit; true for a published kit, false for an unpublished kit, null for no check</param>
        /// <param name="productId">The product identifier to check</param>
        /// <returns>True if the specified kit has the specified product identifier with the right publish state, otherwise false</returns>
        public static bool CheckProductId(string kitFileName, bool? expectedPublished, string productId)
        {
            // This is a lighter check than TryGetKit: only the id and the published state are
            // read, and no installer or version validation is done.
            try
            {
                // Load and validate product XML
                var xProduct = XDocument.Load(kitFileName, LoadOptions.None).XPathSelectElement(KIT_PRODUCT_PATH);

                if (xProduct != null)
                {
                    var xAttr_Id = xProduct.Attribute(KIT_PRODUCT_ID_ATTRIBUTE);
                    // The published attribute is looked up only when a state is expected. A null
                    // expectation skips the check entirely.
                    var xAttr_Published = (expectedPublished.HasValue ? xProduct.Attribute(KIT_PUBLISHED_ATTRIBUTE) : null);

                    if (xAttr_Id != null)
                    {
                        if (expectedPublished.HasValue == false || CheckPublished(xAttr_Published, expectedPublished.Value))
                        {
                            // Product ids match case-insensitively, so "ABC" and "abc" are treated
                            // as the same product.
                            return (string.Compare(productId, xAttr_Id.Value, StringComparison.OrdinalIgnoreCase) == 0);
                        }
                    }
                }
            }
            catch (XmlException)
            {
                // XML not valid
                return false;
            }

            // This is reached when the PRODUCT element or its id is missing, or when the published
            // state differs from the expected one.
            return false;
        }

        /// <summary>
        /// Check the expected published state for the product
        /// </summary>
        /// <param name="xPublished">The published attribute of the product, if any</param>
        /// <param name="expectedPublished">The expected published state</param>
        /// <returns>True if the published state of the product is the expected one, otherwise false</returns>
        private static bool CheckPublished(XAttribute xPublished, bool expectedPublished)
        {
            try
            {
                // A missing published attribute counts as unpublished. Convert.ToBoolean accepts
                // only "true" or "false", in any letter case and with surrounding spaces; any
                // other text, such as "1", throws FormatException.
                bool productPublished = (xPublished != null ? Convert.ToBoolean(xPublished.Value, CultureInfo.InvariantCulture) : false);
                // An unreadable published value is never treated as a match, whatever state is
                // expected.
                return productPublished == expectedPublished;
            }
            catch (FormatException)
            {
                // XML not valid
                return false;
            }
        }

        /// <summary>
        /// Gets an enumeration of dependent kits for the specified product
        /// </summary>
        /// <param name="xProduct">The product XML element from which to get the dependency list</param>
        /// <param name="kitDirectory">The file path to the kit.xml file</param>
        /// <returns>The dependent kits</returns>
        private static IEnumerable<IKit> GetDependentKits(XElement xProduct, DirectoryInfo kitDirectory)
        {
            string kitDirectoryName = kitDirectory.FullName;
            // All kits in the same directory as this kit.xml are the candidates for dependencies.
            KitsDirectory kits = new KitsDirectory(kitDirectoryName);

            foreach (var xDependency in xProduct.XPathSelectElements(DEPENDENCY_PATH))
            {
                // A DEPEND element without an id, or with an empty one, is skipped rather than
                // treated as an error.
                string dependentProductId = xDependency.GetAttributeValue<string>(KIT_PRODUCT_ID_ATTRIBUTE, string.Empty);

                // no kit for this product
                if (string.IsNullOrEmpty(dependentProductId))
                    continue;

                // Single throws when no kit, or more than one kit, in the directory has this id.
                // Ids are compared case-sensitively here, unlike in CheckProductId.
                yield return (from k in kits.AllKits where k.ProductId == dependentProductId select k).Single();
            }
        }

        #endregion IKit Management

        #region Helpers

        /// <summary>
        /// Tries to retrieve a Guid from the given value
        /// </summary>
        /// <param name="value">The value to convert in Guid</param>
        /// <param name="guid">Returns the converted Guid instance</param>
        /// <param name="error">Returns an exception instance if an error occured during the get operation</param>
        /// <returns>True if the get operation was successfull, otherwise false</returns>
        private static bool TryGetGuid(string value, out Guid guid, out Exception error)
        {
            try
            {
                // The Guid constructor accepts the usual textual forms, with or without braces and
                // hyphens. A null value raises ArgumentNullException, which is not caught here.
                guid = new Guid(value);
                error = null;
                return true;
            }
            catch (FormatException formatError)
            {
                error = DeploymentException.Create_InvalidGuidInXml(value, formatError);
            }
            catch (OverflowException overflowError)
            {
                error = DeploymentException.Create_InvalidGuidInXml(value, overflowError);
            }

            // On failure the guid is reset to Guid.Empty so the out parameter always has a defined
            // value.
            guid = Guid.Empty;
            return false;
        }

        /// <summary>
        /// Tries to retrieve a <see cref="Version"/> from the given value
        /// </summary>
        /// <param name="value">The value to convert in <see cref="Version"/></param>
        /// <param name="version">Returns the converted <see cref="Version"/> instance</param>
        /// <param name="error">Returns an exception instance if an error occured during the get operation</param>
        /// <returns>True if the get operation was successfull, otherwise false</returns>
        private static bool TryGetVersion(string value, out Version version, out Exception error)
        {
            try
            {
                version = new Version(value);
                error = null;
                return true;
            }
            catch (FormatException formatError)
            {
                error = DeploymentException.Create_InvalidVersionInXml(value, formatError);
            }
            catch (OverflowException overfowError)
            {
                error = DeploymentException.Create_InvalidVersionInXml(value, overfowError);
            }
            catch (ArgumentException argumentError)
            {
                error = DeploymentException.Create_InvalidVersionInXml(value, argumentError);
            }

            version = null;
            return false;
        }

        #endregion Helpers
    }
}
