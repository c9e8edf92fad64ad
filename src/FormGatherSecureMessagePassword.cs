/*
 * Builds a fixed-size modal password dialog in code and exposes the typed text through a read-only
 * property. The buttons' DialogResult values close it, and AcceptButton and CancelButton tie Enter
 * and Escape to them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Calranex.COBRAS.Backup.Editor
{
    /// <summary>
    /// Modal dialog that asks for the password the secure messages were backed up with.
    /// </summary>
    public class FormGatherSecureMessagePassword : Form
    {
        private readonly TextBox textPassword;

        public FormGatherSecureMessagePassword()
        {
            Label labelPassword = new Label { Text = "Secure message password:", Location = new Point(12, 15), AutoSize = true };
            textPassword = new TextBox { Name = "textPassword", Location = new Point(12, 35), Size = new Size(270, 20), UseSystemPasswordChar = true };
            // Clicking a button whose DialogResult is set closes the modal dialog with that
            // result, so no click handlers are needed.
            Button buttonOK = new Button { Name = "buttonOK", Text = "&OK", Location = new Point(126, 68), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            Button buttonCancel = new Button { Name = "buttonCancel", Text = "&Cancel", Location = new Point(207, 68), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { labelPassword, textPassword, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(294, 105);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            // CenterParent centres the dialog over the owner passed to ShowDialog.
            StartPosition = FormStartPosition.CenterParent;
            Text = "Secure Messages";
        }

        /// <summary>
        /// The password as typed; Page_2ExportMessages reads it after OK.
        /// </summary>
        public string SecureMessagePassword
        {
            // The text comes back as typed, possibly empty; nothing here checks it.
            get { return textPassword.Text; }
        }
    }
}
