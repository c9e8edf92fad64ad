using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calranex.Utility
{
    /// <summary>
    /// A small "please wait" form shown with ShowDialog while a worker thread fills a table; the
    /// worker closes it through Invoke. The worker may finish before the form is shown, so the
    /// handle is created in the constructor and again as soon as each ShowDialog returns (the
    /// worker's InvokeRequired is then always true and its Close runs on the UI thread), and a
    /// Close that arrives before the form is shown is remembered and done as soon as it is shown.
    /// </summary>
    public class FrmSplashScreen : Form
    {
        private bool _shown;
        private bool _closeRequested;

        public FrmSplashScreen()
        {
            Text = "Please wait";
            ClientSize = new Size(260, 70);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "Please wait...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            CreateHandle();
        }

        /// <summary>
        /// Shows the form modally until Close is called, even when Close came first; the form can
        /// be shown again afterwards.
        /// </summary>
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            try
            {
                return base.ShowDialog(owner);
            }
            finally
            {
                _shown = false;
                _closeRequested = false;
                if (!IsDisposed && !IsHandleCreated)
                    CreateHandle();
            }
        }

        /// <summary>
        /// Ends the dialog; called on the UI thread before the form is shown, it ends the next
        /// ShowDialog as soon as that shows the form.
        /// </summary>
        public new void Close()
        {
            if (_shown)
                base.Close();
            else
                _closeRequested = true;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _shown = true;
            if (_closeRequested)
                BeginInvoke(new MethodInvoker(Close));
        }
    }
}
