/*
 * Builds an HTML mail body for log alerts in an internal StringBuilder. Set the properties first,
 * since GenerateMailHeader reads ErrorLevel for the header color and the subject fields. Then
 * append the header, one or more messages through AddMessage and the environment footer, and read
 * Body. Each call only appends, so the order of calls is the order of the HTML, and calling a step
 * twice repeats its block.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// The class represents a MailTraceListener helper
    /// </summary>
    public class MailFormatter
    {
        #region Constants
        /// <summary>
        /// Placeholders: {0} is the background color, {1} the subject, {2} the product name and {3}
        /// the product version, printed after a "V".
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string HEADER_TABLE = "<table width=\"100%\" style=\"background-color:{0}\"><tr><td><b>{1}</b></td></tr>" +
                                                      "<tr><td><font size=\"2\">{2} V{3}</font></td></tr></table><hr/>";

        /// <summary>
        /// Compared with HostName to detect the IIS worker process.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string IIS_HOSTNAME = "w3wp.exe";

        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string HEADER_WARNING_TABLE = "<table width=\"100%\" style=\"background-color:#ffe\">" +
                                                            "<tr><td><font size=\"2\"><b>{0}</b></font></td></tr></table><hr/>";


        #endregion

        #region Private Variables
        /// <summary>
        /// Shared by all the Generate and Add methods. Body converts it to a string on each read,
        /// and nothing clears it.
        /// </summary>
        private StringBuilder body = new StringBuilder();
        #endregion Private Variables

        #region Public Methods
        public void GenerateMailHeader()
        {
            // Depends on ErrorLevel, so that property must be set before the header is generated.
            string backgroundColor = this.GetBackgroundColorByErrorLevel();

            string[] fields = { backgroundColor, this.GenerateMailSubject(), this.ProductName, this.ProductVersion };

            // For security reasons, fields have to be HTML encoded
            string[] encodedFields = fields.Select(p => WebUtility.HtmlEncode(p)).ToArray();
            // A string[] converts to object[] by array covariance, so the four encoded fields fill
            // {0} to {3} instead of counting as one argument.
            this.body.AppendFormat(CultureInfo.CurrentCulture, HEADER_TABLE, encodedFields);

            // The warning block, when present, follows directly after the header's horizontal
            // rule.
            this.GenerateMailHeaderWarning();
        }

        public void AddMessage(string logMessage, string message)
        {
            // The pre element keeps the message's line breaks and spacing. Both strings are
            // encoded and placed back to back with no separator.
            this.body.Append("<pre style=\"font-size:14\">");
            this.body.Append(WebUtility.HtmlEncode(logMessage));
            this.body.Append(WebUtility.HtmlEncode(message));
            this.body.Append("</pre>");
        }

        public void AddFooterInformation()
        {
            // Environment values come from a snapshot taken here, at the moment the footer is
            // built.
            var environmentSnapshot = new EnvironmentSnapshot();

            this.body.Append("<hr/>");

            // Generate the environment info
            this.body.Append("<table width=\"100%\" style=\"background-color:#e8edff\">");
            this.body.AppendFormat("<tr><td><b>{0}</b></td></tr>", WebUtility.HtmlEncode(CbpMessageID.Mail_Environment));
            this.body.AppendFormat("<tr><td><font size=2>{0} : {1}</font></td></tr>", WebUtility.HtmlEncode(CbpMessageID.Mail_User), WebUtility.HtmlEncode(environmentSnapshot.IdentityName));
            this.body.AppendFormat("<tr><td><font size=2>{0} : {1}</font></td></tr>", WebUtility.HtmlEncode(CbpMessageID.Mail_Culture), WebUtility.HtmlEncode(environmentSnapshot.CurrentCulture));
            // The opening parenthesis is closed after the address loop, with the addresses placed
            // between.
            this.body.AppendFormat("<tr><td><font size=2>{0} : {1} (", WebUtility.HtmlEncode(CbpMessageID.Mail_Machine), WebUtility.HtmlEncode(environmentSnapshot.MachineName));
            int i = 0;
            foreach (var addr in environmentSnapshot.IPAddresses)
            {
                // A comma precedes each address except the first, giving "(a,b,c)"; with no
                // address the text ends in "()".
                if (i++ > 0)
                {
                    this.body.Append(",");
                }
                this.body.AppendFormat("{0}", addr);
            }
            this.body.Append(")</font></td></tr>");
            this.body.AppendFormat("<tr><td><font size=2>{0} : {1}</font></td></tr>", WebUtility.HtmlEncode(CbpMessageID.Mail_Thread), environmentSnapshot.ManagedThreadId);
            this.body.AppendFormat("<tr><td><font size=2>AppDomain.CurrentDomain.ApplicationIdentity.FullName : {0}</font></td></tr>", WebUtility.HtmlEncode(environmentSnapshot.ApplicationIdentity));
            this.body.AppendFormat("<tr><td><font size=2>AppDomain.CurrentDomain.ApplicationTrust : {0}</font></td></tr>", WebUtility.HtmlEncode(environmentSnapshot.ApplicationTrust));
            this.body.AppendFormat("<tr><td><font size=2>AppDomain.CurrentDomain.BaseDirectory : {0}</font></td></tr>", WebUtility.HtmlEncode(environmentSnapshot.BaseDirectory));
            this.body.AppendFormat("<tr><td><font size=2>AppDomain.CurrentDomain.DynamicDirectory : {0}</font></td></tr>", WebUtility.HtmlEncode(environmentSnapshot.DynamicDirectory));
            this.body.AppendFormat("<tr><td><font size=2>AppDomain.CurrentDomain.FriendlyName : {0}</font></td></tr>", WebUtility.HtmlEncode(environmentSnapshot.FriendlyName));
            this.body.AppendFormat("<tr><td><font size=2>AppDomain.CurrentDomain.Id : {0}</font></td></tr>", environmentSnapshot.CurrentDomainId);
            this.body.AppendFormat("<tr><td><font size=2>AppDomain.CurrentDomain.PermissionSet : {0}</font></td></tr>", WebUtility.HtmlEncode(environmentSnapshot.PermissionSet));
            this.body.AppendFormat("<tr><td><font size=2>AppDomain.CurrentDomain.RelativeSearchPath : {0}</font></td></tr>", WebUtility.HtmlEncode(environmentSnapshot.RelativeSearchPath));
            this.body.AppendFormat("<tr><td><font size=2>AppDomain.CurrentDomain.SetupInformation.ApplicationName : {0}</font></td></tr>", WebUtility.HtmlEncode(environmentSnapshot.ApplicationName));
            this.body.AppendFormat("<tr><td><font size=2>AppDomain.CurrentDomain.SetupInformation.ApplicationBase : {0}</font></td></tr>", WebUtility.HtmlEncode(environmentSnapshot.ApplicationBase));
            this.body.AppendFormat("<tr><td><font size=2>AppDomain.CurrentDomain.SetupInformation.CachePath : {0}</font></td></tr>", WebUtility.HtmlEncode(environmentSnapshot.CachePath));
            this.body.AppendFormat("<tr><td><font size=2>AppDomain.CurrentDomain.SetupInformation.ConfigurationFile : {0}</font></td></tr>", WebUtility.HtmlEncode(environmentSnapshot.ConfigurationFile));
            this.body.AppendFormat("<tr><td><font size=2>AppDomain.CurrentDomain.SetupInformation.PrivateBinPath : {0}</font></td></tr>", WebUtility.HtmlEncode(environmentSnapshot.PrivateBinPath));
            this.body.Append("</table><br/>");

            // Generate the assemblies info
            this.body.Append("<table width=\"100%\" style=\"background-color:#ffc\">");
            this.body.AppendFormat("<tr><td><b>{0}</b></td></tr>", WebUtility.HtmlEncode(CbpMessageID.Mail_Assemblies));
            // One row per assembly, showing its full name and its code base.
            foreach (AssemblyInfoHelper asm in environmentSnapshot.Assemblies)
            {
                this.body.AppendFormat("<tr><td><font size=2>{0}</font> <font size=1><i>(CodeBase='{1}')</i></font></td></tr>", WebUtility.HtmlEncode(asm.FullName), WebUtility.HtmlEncode(asm.CodeBase));
            }
            this.body.Append("</table>");
        }

        /// <summary>
        /// Subclasses can override this to reshape the subject. The four properties fill
        /// CbpMessageID.MailSubject, and a null property formats as empty text.
        /// </summary>
        public virtual string GenerateMailSubject()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                CbpMessageID.MailSubject,
                this.SubjectLineStarter,
                this.ErrorLevel,
                this.HostName,
                this.HostVersion);
        }

        public string ProductName { get; set; }
        public string ProductVersion { get; set; }
        public string SubjectLineStarter { get; set; }
        public string HostName { get; set; }
        public string HostVersion { get; set; }
        public string ErrorLevel { get; set; }

        public string Body
        {
            get { return this.body.ToString(); }
        }

        /// <summary>
        /// The == comparison is ordinal and case-sensitive, so only a HostName of exactly
        /// "w3wp.exe" adds the warning.
        /// </summary>
        protected virtual void GenerateMailHeaderWarning()
        {
            // Si le processus en cours est IIS, on ajoute un avertissement conseillant de gérer les alertes mail côté serveur Web
            if (this.HostName == IIS_HOSTNAME)
            {
                // The text is the single argument of HEADER_WARNING_TABLE and is shown in bold on
                // a pale background.
                this.body.AppendFormat(
                    CultureInfo.CurrentCulture,
                    HEADER_WARNING_TABLE,
                    "ATTENTION : Cette trace a été générée par un processus IIS. Utilisez plutôt le Ixriren.Framework.ServiceModel.Activation.WebMailTraceListener pour gérer les alertes mail côté serveur Web.");
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Matching is exact and case-sensitive: "Error" gives #f99 and "Warning" gives #ffc.
        /// Anything else, including null or "error", gives the default #e8edff.
        /// </summary>
        private string GetBackgroundColorByErrorLevel()
        {
            switch (this.ErrorLevel)
            {
                case "Error":
                    return "#f99";
                case "Warning":
                    return "#ffc";
                default:
                    return "#e8edff";
            }
        }
        #endregion Private Methods
    }
}
