/*
 * Receipt search block set up from a BlockType. LoadBlockSettings keeps the configured values and,
 * when receipt options exist, hands those options and this block to BlockHelper. Button_OK packs
 * the fields into an XML document through BlockHelper. It then raises ReceiptSearchRequest with
 * that document, the HTTP method, the operation name and a flag telling whether every mandatory
 * field holds a value; the block itself does not act on that flag. Cancel clears the text boxes
 * except CorpID and StoreID, and UpdateReceiptBlock fills those two by control name.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using TalviTia.GripsNow.UserInterface.DisplayOptions;

namespace TalviTia.GripsNow.UserInterface.Controls
{
    /// <summary>
    /// Receipt search above the goods grid. Its fields (e.g. CorpID, StoreID, TerminalNo,
    /// ReceiptNumber) and its OK/Cancel buttons come from the ReceiptBlockOptions of
    /// UIOptions.xml; OK sends them as an XML request through ReceiptSearchRequest.
    /// </summary>
    public class ReceiptBlock : UserControl, IPOSServerInvokingBlock
    {
        public event ReceiptRequestEventHandler ReceiptSearchRequest;

        public string XmlVersion { get; set; }
        public string XmlEncoding { get; set; }
        public string RootElement { get; set; }
        public string HttpMethod { get; set; }
        public string OperationName { get; set; }
        public StringDictionary FieldFormats { get; set; }
        public Control[] ParameterFieldControls { get; set; }
        public Control[] MandatoryFieldControls { get; set; }
        public StringDictionary EditableConfigValues { get; set; }

        public void LoadBlockSettings(BlockType blockType, StringDictionary configuredValues)
        {
            // Stored even when the block type is null or has no receipt options.
            EditableConfigValues = configuredValues;
            if (blockType != null && blockType.ReceiptBlockOptionsSpecified)
                BlockHelper.LoadCustomTextBlockObjects(blockType.ReceiptBlockOptions, null, this, this);
        }

        public void Button_OK(object sender, EventArgs e)
        {
            // With no subscriber the click does nothing, not even the mandatory check.
            if (ReceiptSearchRequest != null)
            {
                bool mandatoryFilled = BlockHelper.CheckIfControlsHasValue(MandatoryFieldControls);
                ReceiptSearchRequest(this, new POSServerInvokeEventArgs(mandatoryFilled, HttpMethod, OperationName, BlockHelper.GetXmlDocument(this)));
            }
        }

        /// <summary>Empties the entry fields; CorpID and StoreID are kept.</summary>
        public void Button_Cancel(object sender, EventArgs e)
        {
            foreach (Control c in Controls)
            {
                // Only text boxes are cleared, and the two kept fields are matched by control
                // name.
                if ((c is TextBox) && c.Name != "CorpID" && c.Name != "StoreID")
                    c.Text = string.Empty;
            }
        }

        public void EnableFields()
        {
            // Only direct child controls are switched; nested controls follow their parent's
            // Enabled state.
            foreach (Control c in Controls)
                c.Enabled = true;
        }

        public void DisableFields()
        {
            foreach (Control c in Controls)
                c.Enabled = false;
        }

        public void UpdateReceiptBlock(string corpid, string storeid)
        {
            // Controls[name] looks up a child by its name; the null checks let the block work when
            // no field of that name exists.
            if (Controls["CorpID"] != null)
                Controls["CorpID"].Text = corpid;
            if (Controls["StoreID"] != null)
                Controls["StoreID"].Text = storeid;
        }
    }
}
