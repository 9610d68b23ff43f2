using System.Globalization;
using System.Windows.Forms;

namespace Ixriren.MsiDownloader
{
    /// <summary>
    /// Affiche une boîte de message lue de droite à gauche quand la fenêtre propriétaire ou la
    /// culture de l'interface l'est.
    /// </summary>
    internal static class RtlAwareMessageBox
    {
        /// <summary>
        /// Comme <see cref="MessageBox.Show(IWin32Window, string, string, MessageBoxButtons, MessageBoxIcon, MessageBoxDefaultButton, MessageBoxOptions)"/> ;
        /// <paramref name="owner"/> peut être null.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
        {
            if (IsRightToLeft(owner))
            {
                options |= MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign;
            }

            return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton, options);
        }

        private static bool IsRightToLeft(IWin32Window owner)
        {
            var control = owner as Control;
            if (control != null)
            {
                return control.RightToLeft == RightToLeft.Yes;
            }

            return CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft;
        }
    }
}
