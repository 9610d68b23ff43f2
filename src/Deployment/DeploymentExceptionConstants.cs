/*
 * Supplies, for each deployment error, a fixed identifier, a cause message and a to-do message;
 * the two messages come from the Deployment resource class. Causes that take arguments are built
 * with String.Format under the current culture, so the caller's values fill the resource text's
 * format slots. Causes without arguments are returned as they stand. Every property and method is
 * evaluated again on each access, so the resource is read at the moment the exception is built.
 */
using System;
using System.Globalization;
using DeploymentResources = Ixriren.Framework.Deployment.ExceptionResources.Deployment;

namespace Ixriren.Framework.Deployment {
    public static class DeploymentExceptionConstants {
        /// <summary>
        /// Identifiers are literal strings, one distinct value per error, and do not depend on
        /// culture or resources.
        /// </summary>
        public static String UnknownProductId_Id => "DEP00001";

        /// <summary>
        /// arg0 fills the resource's first format slot; a null arg0 is formatted as an empty
        /// string.
        /// </summary>
        public static String GetUnknownProductId_Cause(object arg0)
            => String.Format(CultureInfo.CurrentCulture, DeploymentResources.UnknownProductId_Cause, arg0);

        public static String UnknownProductId_ToDo => DeploymentResources.UnknownProductId_ToDo;

        public static String InvalidXmlProductDefinition_Id => "DEP00002";

        /// <summary>
        /// arg0 and arg1 fill the first and second format slots of the resource text, in that
        /// order.
        /// </summary>
        public static String GetInvalidXmlProductDefinition_Cause(object arg0, object arg1)
            => String.Format(CultureInfo.CurrentCulture, DeploymentResources.InvalidXmlProductDefinition_Cause, arg0, arg1);

        public static String InvalidXmlProductDefinition_ToDo => DeploymentResources.InvalidXmlProductDefinition_ToDo;

        public static String InvalidGuidInXml_Id => "DEP00003";

        public static String GetInvalidGuidInXml_Cause(object arg0)
            => String.Format(CultureInfo.CurrentCulture, DeploymentResources.InvalidGuidInXml_Cause, arg0);

        public static String InvalidGuidInXml_ToDo => DeploymentResources.InvalidGuidInXml_ToDo;

        public static String InvalidVersionInXml_Id => "DEP00004";

        public static String GetInvalidVersionInXml_Cause(object arg0)
            => String.Format(CultureInfo.CurrentCulture, DeploymentResources.InvalidVersionInXml_Cause, arg0);

        public static String InvalidVersionInXml_ToDo => DeploymentResources.InvalidVersionInXml_ToDo;

        public static String InvalidProductDefinition_Id => "DEP00005";

        /// <summary>
        /// This cause has no arguments, so the resource text is returned without formatting.
        /// </summary>
        public static String InvalidProductDefinition_Cause => DeploymentResources.InvalidProductDefinition_Cause;

        public static String InvalidProductDefinition_ToDo => DeploymentResources.InvalidProductDefinition_ToDo;

        public static String InvalidInstallerDefinition_Id => "DEP00006";

        public static String InvalidInstallerDefinition_Cause => DeploymentResources.InvalidInstallerDefinition_Cause;

        public static String InvalidInstallerDefinition_ToDo => DeploymentResources.InvalidInstallerDefinition_ToDo;

        public static String InvalidInstallerReference_Id => "DEP00007";

        public static String GetInvalidInstallerReference_Cause(object arg0)
            => String.Format(CultureInfo.CurrentCulture, DeploymentResources.InvalidInstallerReference_Cause, arg0);

        public static String InvalidInstallerReference_ToDo => DeploymentResources.InvalidInstallerReference_ToDo;
    }
}
