/*
 * Builds a login dialog whose input fields are made at run time: LoadBlockSettings keeps the
 * editable config values and passes the login block options, this form and the field panel to
 * BlockHelper. Button_OK asks BlockHelper whether the mandatory controls hold values and for an
 * XML document built from this form. It hands both, with HttpMethod and OperationName, to
 * LoginRequest subscribers. Button_Cancel only raises LoginCancel, and messages go through the
 * LoginError label.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.UserInterface.DisplayOptions;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Login dialog for the shop's POS server. Its fields and OK/Cancel buttons come from the login block
    /// of the UI options (BlockHelper); OK raises LoginRequest with the request document, Cancel LoginCancel.
    /// </summary>
    public class LoginUI : Form, IPOSServerInvokingBlock
    {
        private readonly Panel pnlFields;

        public event LoginRequestEventHandler LoginRequest;
        public event EventHandler LoginCancel;

        public LoginUI()
        {
            Text = "Login";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(360, 220);
            pnlFields = new Panel { Dock = DockStyle.Fill };
            LoginError = new LoginErrorLabel { Dock = DockStyle.Bottom, Height = 40, ForeColor = Color.Red, Visible = false };
            // The Fill panel is added before the Bottom label because WinForms docks the
            // last-added control first, so the label takes its 40-pixel strip and the panel fills
            // what remains.
            Controls.Add(pnlFields);
            Controls.Add(LoginError);
        }

        public LoginErrorLabel LoginError { get; private set; }

        public string XmlVersion { get; set; }
        public string XmlEncoding { get; set; }
        public string RootElement { get; set; }
        public string HttpMethod { get; set; }
        public string OperationName { get; set; }
        public StringDictionary FieldFormats { get; set; }
        public Control[] ParameterFieldControls { get; set; }
        public Control[] MandatoryFieldControls { get; set; }
        public StringDictionary EditableConfigValues { get; set; }

        public void LoadDeskInfo(IDeskInfo deskInfo)
        {
            // Either deskInfo or its ShopData may be null, and then the title stays "Login".
            if (deskInfo != null && deskInfo.ShopData != null)
                Text = "Login - " + deskInfo.ShopData.ShopName1;
        }

        public void LoadBlockSettings(BlockType block, StringDictionary configuredValues)
        {
            EditableConfigValues = configuredValues;
            BlockHelper.LoadCustomTextBlockObjects(block.LoginBlockOptions, this, pnlFields, this);
        }

        public void Button_OK(object sender, EventArgs e)
        {
            // With no subscriber, OK does nothing. The mandatory-field check is passed along
            // rather than acted on, so the request is raised even when fields are empty and the
            // handler decides.
            if (LoginRequest != null)
                LoginRequest(this, new POSServerInvokeEventArgs(BlockHelper.CheckIfControlsHasValue(MandatoryFieldControls), HttpMethod, OperationName, BlockHelper.GetXmlDocument(this)));
        }

        public void Button_Cancel(object sender, EventArgs e)
        {
            // The dialog is not closed here; closing is left to LoginCancel subscribers.
            if (LoginCancel != null)
                LoginCancel(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The error line of the login dialog.
    /// </summary>
    public class LoginErrorLabel : Label
    {
        /// <summary>
        /// The label stays hidden from construction until ShowError; HideError empties and hides it
        /// again.
        /// </summary>
        public void ShowError(string message)
        {
            Text = message;
            Visible = true;
        }

        public void HideError()
        {
            Text = string.Empty;
            Visible = false;
        }
    }
}
