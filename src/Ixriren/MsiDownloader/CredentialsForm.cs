/*
 * A fixed-size dialog that shows a resource text and asks for a user name, password and domain.
 * When it is shown with ShowDialog, OK and Cancel close it with their DialogResult, and Enter and
 * Escape act as those buttons. Callers set Resource, and optionally Credential, before showing it,
 * and read Credential afterwards. The getter builds a new NetworkCredential from the three boxes
 * on each read, so empty boxes give empty strings, never null.
 */
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace Ixriren.MsiDownloader
{
    /// <summary>
    /// Demande l'utilisateur, le mot de passe et le domaine à utiliser pour une ressource.
    /// </summary>
    internal class CredentialsForm : Form
    {
        private Label _lblResource;
        private TextBox _txtUserName;
        private TextBox _txtPassword;
        private TextBox _txtDomain;

        public CredentialsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Identifiants saisis ; null à l'entrée laisse les champs vides.
        /// </summary>
        public NetworkCredential Credential
        {
            get
            {
                return new NetworkCredential(_txtUserName.Text, _txtPassword.Text, _txtDomain.Text);
            }
            set
            {
                _txtUserName.Text = value != null ? value.UserName : string.Empty;
                _txtPassword.Text = value != null ? value.Password : string.Empty;
                _txtDomain.Text = value != null ? value.Domain : string.Empty;
            }
        }

        /// <summary>
        /// Ressource pour laquelle les identifiants sont demandés.
        /// </summary>
        public string Resource
        {
            set { _lblResource.Text = value; }
        }

        private void InitializeComponent()
        {
            _lblResource = new Label { Location = new Point(12, 12), Size = new Size(336, 32) };
            _txtUserName = AddField("Utilisateur :", 52);
            _txtPassword = AddField("Mot de passe :", 82);
            _txtPassword.UseSystemPasswordChar = true;
            _txtDomain = AddField("Domaine :", 112);

            var butOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 148), Size = new Size(75, 23) };
            var butCancel = new Button { Text = "Annuler", DialogResult = DialogResult.Cancel, Location = new Point(273, 148), Size = new Size(75, 23) };

            Controls.Add(_lblResource);
            Controls.Add(butOk);
            Controls.Add(butCancel);
            AcceptButton = butOk;
            CancelButton = butCancel;
            ClientSize = new Size(360, 183);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Authentification";
        }

        /// <summary>
        /// Puts the caption 3 pixels below the top so it lines up with the box, and the box to its
        /// right at x 112. The rows are 30 apart (52, 82, 112), and the buttons sit below them at
        /// 148.
        /// </summary>
        private TextBox AddField(string caption, int top)
        {
            var textBox = new TextBox { Location = new Point(112, top), Size = new Size(236, 20) };
            Controls.Add(new Label { Text = caption, Location = new Point(12, top + 3), Size = new Size(96, 20) });
            Controls.Add(textBox);
            return textBox;
        }
    }
}
