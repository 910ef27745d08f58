/*
 * Builds a data-entry panel from a CustomTextBlockOptionsType description and later turns the
 * entered values into an XML request. LoadCustomTextBlockObjects must run first: it resets the
 * IPOSServerInvokingBlock, fills the container with one control per field, and stores per-field
 * format strings plus the parameter and mandatory control lists on that block. GetXmlDocument then
 * reads those lists and formats. It refuses to build when a mandatory control is empty, normalises
 * some fields in place, and has SortByTabIndex rebuild the elements in tab order. GetLocalizedText
 * resolves UILocals property names for default text.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Reflection;
using TalviTia.GripsNow.UserInterface.DisplayOptions;

namespace TalviTia.GripsNow.UserInterface
{
    public static class BlockHelper
    {
        #region Methods

        /// <summary>
        /// Rebuilds the block's UI and request settings from scratch, so calling it again discards
        /// the previous controls and lists. form may be null; then OK and Cancel buttons only get
        /// their click handlers and no Enter or Escape binding.
        /// </summary>
        public static void LoadCustomTextBlockObjects(CustomTextBlockOptionsType block, Form form, Control container, IPOSServerInvokingBlock iPOSServerInvokingBlock)
        {
            // FieldFormats is reused when present but emptied, so formats from a previously loaded
            // block never answer lookups by field name.
            if (iPOSServerInvokingBlock.FieldFormats == null)
            {
                iPOSServerInvokingBlock.FieldFormats = new StringDictionary();
            }
            else
            {
                iPOSServerInvokingBlock.FieldFormats.Clear();
            }

            // Empty arrays instead of null mean code reading these lists before the new ones are
            // assigned at the end of this method sees no fields.
            iPOSServerInvokingBlock.ParameterFieldControls = new Control[0];
            iPOSServerInvokingBlock.MandatoryFieldControls = new Control[0];
            iPOSServerInvokingBlock.RootElement = string.Empty;
            iPOSServerInvokingBlock.XmlEncoding = string.Empty;
            iPOSServerInvokingBlock.XmlVersion = string.Empty;
            iPOSServerInvokingBlock.HttpMethod = string.Empty;
            iPOSServerInvokingBlock.OperationName = string.Empty;
            container.Controls.Clear();

            List<System.Windows.Forms.Control> lstControl = new List<Control>();
            List<System.Windows.Forms.Control> lstMandatory = new List<Control>();

            // Each optional setting is copied only when its Specified flag is set and the value is
            // not null; otherwise the empty string assigned above stays.
            if (block.__XmlVersionSpecified)
            {
                if (block.XmlVersion != null)
                    iPOSServerInvokingBlock.XmlVersion = block.XmlVersion;
            }
            if (block.__XmlEncodingSpecified)
            {
                if (block.XmlEncoding != null)
                    iPOSServerInvokingBlock.XmlEncoding = block.XmlEncoding;
            }
            if (block.__RootElementNameSpecified)
            {
                if (block.RootElementName != null)
                    iPOSServerInvokingBlock.RootElement = block.RootElementName;
            }
            if (block.__HttpMethodSpecified)
            {
                if (block.HttpMethod != null)
                    iPOSServerInvokingBlock.HttpMethod = block.HttpMethod;
            }
            if (block.__OperationNameSpecified)
            {
                if (block.OperationName != null)
                    iPOSServerInvokingBlock.OperationName = block.OperationName;
            }
            if (block.__SizeSpecified)
            {
                System.Drawing.Size sz = block.Size;
                container.Size = block.Size;
            }
            if (block.__VisibleSpecified)
            {
                container.Visible = block.Visible;
            }
            // idx is the field's position in FieldsCollection and serves as the fallback tab order
            // for fields whose Index is 0.
            int idx = 0;
            foreach (object entry in block.FieldsCollection)
            {
                // Every entry must be a CustomFieldOptionsType, or this cast throws.
                CustomFieldOptionsType fieldCustomOptions = (CustomFieldOptionsType)entry;
                // This plain Control is what gets added when the field type matches no case below,
                // or when a ComboBox field lacks the conditions for building a real combo box.
                Control control = new Control();

                #region Load Field

                switch (fieldCustomOptions.Type)
                {
                    case CustomFieldType.Button:
                        #region Load Button
                        control = new Button();
                        switch (fieldCustomOptions.ButtonActionType)
                        {
                            // AcceptButton makes Enter on the form click this button, and
                            // CancelButton below does the same for Escape; any other action type
                            // yields a button with no click handler.
                            case ButtonActionType.OK:
                                ((Button)control).Click += new EventHandler(iPOSServerInvokingBlock.Button_OK);
                                if (form != null)
                                {
                                    form.AcceptButton = (IButtonControl)(Button)control;
                                }
                                break;
                            case ButtonActionType.Cancel:
                                ((Button)control).Click += new EventHandler(iPOSServerInvokingBlock.Button_Cancel);
                                if (form != null)
                                {
                                    form.CancelButton = (IButtonControl)(Button)control;
                                }
                                break;
                        }
                        #endregion
                        break;

                    case CustomFieldType.DateTimeEdit:
                        #region Load DateTimeEdit
                        control = new DateTimeEdit();
                        ((DateTimeEdit)control).DateTimeFormat = UILocals.DateFormat;
                        ((DateTimeEdit)control).ValidationFormat = UILocals.DateValidations.Split('|');
                        ((DateTimeEdit)control).AllowScan = true;
                        if (fieldCustomOptions.DataValidation != null)
                            if (fieldCustomOptions.DataValidation.MaxLengthSpecified)
                                ((DateTimeEdit)control).MaxLength = fieldCustomOptions.DataValidation.MaxLength;
                        #endregion
                        break;

                    case CustomFieldType.Label:
                        control = new Label();
                        break;

                    case CustomFieldType.NumericEdit:
                        #region Load NumericEdit
                        control = new NumericEdit();
                        if (fieldCustomOptions.DataValidation != null)
                            if (fieldCustomOptions.DataValidation.MaxLengthSpecified)
                                ((NumericEdit)control).MaxLength = fieldCustomOptions.DataValidation.MaxLength;
                        // With IgnoreFormatProvider set, NumericEdit formats its value with
                        // TextFormat instead of the shared FormatProvider, so the Validation
                        // string acts as a numeric format string, e.g. "0.00" shows 5 as 5.00.
                        if (fieldCustomOptions.DataValidation != null)
                            if (!string.IsNullOrEmpty(fieldCustomOptions.DataValidation.Validation))
                            {
                                ((NumericEdit)control).TextFormat = fieldCustomOptions.DataValidation.Validation;
                                ((NumericEdit)control).IgnoreFormatProvider = true;
                            }
                        #endregion
                        break;

                    case CustomFieldType.TextBox:
                        #region Load Textbox
                        control = new TextBox();
                        if (fieldCustomOptions.DataValidation != null)
                            if (fieldCustomOptions.DataValidation.MaxLengthSpecified)
                                ((TextBox)control).MaxLength = fieldCustomOptions.DataValidation.MaxLength;
                        if (fieldCustomOptions.__PasswordCharSpecified)
                            if (fieldCustomOptions.PasswordChar != null)
                                ((TextBox)control).PasswordChar = fieldCustomOptions.PasswordChar.ToCharArray()[0];
                        #endregion
                        break;

                    case CustomFieldType.ComboBox:
                        #region Load ComboBox
                        // A real ComboBox is built only when DataValidation exists,
                        // MaxLengthSpecified is true and __GoodsType is not null; the MaxLength
                        // value itself is not applied.
                        if (fieldCustomOptions.DataValidation != null)
                            if (fieldCustomOptions.DataValidation.MaxLengthSpecified)
                                if (fieldCustomOptions.__GoodsType != null)
                                {
                                    control = new ComboBox();

                                    List<EnumGoodsTypeString> items = new List<EnumGoodsTypeString>();
                                    // One item per EnumGoodsTypeIndex value; DisplayMember and
                                    // ValueMember name the EnumGoodsTypeString properties shown
                                    // and returned.
                                    foreach (var item in Enum.GetValues(typeof(EnumGoodsTypeIndex)))
                                    {
                                        items.Add(new EnumGoodsTypeString((Enum)item));
                                    }
                                    ((ComboBox)control).DataSource = items;
                                    ((ComboBox)control).DisplayMember = "EnumGoodString";
                                    ((ComboBox)control).ValueMember = "EnumGoodID";
                                }
                        #endregion
                        break;

                }

                #endregion

                #region Set Common Properties

                control.Name = fieldCustomOptions.Field;
                // Index 0 means no explicit order, so the third field (idx 2) with Index 0 gets
                // TabIndex 2. SortByTabIndex orders the XML elements by this value, so it also
                // fixes element order in the request.
                control.TabIndex = (fieldCustomOptions.Index == 0) ? idx : fieldCustomOptions.Index;
                System.Drawing.Point lo = fieldCustomOptions.Location;
                control.Location = fieldCustomOptions.Location;
                System.Drawing.Size sz = fieldCustomOptions.Size;
                control.Size = fieldCustomOptions.Size;
                if (fieldCustomOptions.__EnabledSpecified)
                    control.Enabled = fieldCustomOptions.Enabled;
                if (fieldCustomOptions.__VisibleSpecified)
                    control.Visible = fieldCustomOptions.Visible;
                // IsSelectable maps onto TabStop, so a non-selectable field is skipped when
                // tabbing but can still be clicked.
                if (fieldCustomOptions.DataValidation != null)
                    if (fieldCustomOptions.DataValidation.IsSelectableSpecified)
                        control.TabStop = fieldCustomOptions.DataValidation.IsSelectable;

                //Load Default Text
                switch (fieldCustomOptions.DefaultTextType)
                {
                    // Uses local time at the moment of loading, formatted with
                    // UILocals.DateFormat.
                    case DefaultTextType.CurrentDateTime:
                        {
                            control.Text = DateTime.Now.ToString(UILocals.DateFormat);
                        }
                        break;

                    case DefaultTextType.Environment_MachineName:
                        {
                            control.Text = Environment.MachineName;
                        }
                        break;

                    case DefaultTextType.UILocal:
                        {
                            if (fieldCustomOptions.__UILocalNameSpecified)
                                if (fieldCustomOptions.UILocalName != null)
                                    control.Text = GetLocalizedText(fieldCustomOptions.UILocalName);
                        }
                        break;
                    // The element name is looked up in the invoking block's EditableConfigValues.
                    case DefaultTextType.EditableConfig:
                        {
                            if (fieldCustomOptions.__EditableConfigElementSpecified)
                                if (!String.IsNullOrEmpty(fieldCustomOptions.EditableConfigElement))
                                    control.Text = iPOSServerInvokingBlock.EditableConfigValues[fieldCustomOptions.EditableConfigElement];
                        }
                        break;
                    // Any other DefaultTextType falls back to the field's literal Text, leaving
                    // the control's text unset when that is null.
                    default:
                        {
                            if (fieldCustomOptions.Text != null)
                                control.Text = fieldCustomOptions.Text;
                        }
                        break;
                }
                // Every field gets an entry, empty when no Validation is given, so GetXmlDocument
                // can read FieldFormats[c.Name] for any parameter control. StringDictionary keys
                // ignore case, so names differing only by case share one format, and the later
                // field wins.
                iPOSServerInvokingBlock.FieldFormats[fieldCustomOptions.Field] = (fieldCustomOptions.DataValidation != null && fieldCustomOptions.DataValidation.Validation != null) ? fieldCustomOptions.DataValidation.Validation : string.Empty;

                // A control may land in both lists: parameter controls become XML elements, while
                // mandatory ones are only checked for text.
                if (fieldCustomOptions.IncludedOnParameter)
                    lstControl.Add(control);

                if (fieldCustomOptions.DataValidation != null)
                    if (fieldCustomOptions.DataValidation.Mandatory)
                        lstMandatory.Add(control);

                container.Controls.Add(control);
                idx++;
                #endregion
            }
            iPOSServerInvokingBlock.ParameterFieldControls = lstControl.ToArray();
            iPOSServerInvokingBlock.MandatoryFieldControls = lstMandatory.ToArray();
        }

        /// <summary>
        /// Finds a public static property declared directly on UILocals whose name matches exactly,
        /// case included, and returns its value as a string; an unmatched name yields the literal
        /// "not found", which then shows as the control text.
        /// </summary>
        public static string GetLocalizedText(string name)
        {
            string ret = "not found";
            Type t = typeof(UILocals);
            PropertyInfo[] pinfos = t.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public);
            foreach (PropertyInfo pinfo in pinfos)
            {
                if (pinfo.Name.Equals(name))
                {
                    // The target argument is ignored for a static property.
                    ret = pinfo.GetValue(t, null).ToString();
                    break;
                }
            }
            return ret;
        }

        public static XmlDocument GetXmlDocument(IPOSServerInvokingBlock iPOSServerInvokingBlock)
        {
            // A null result means at least one mandatory control had empty text, and callers must
            // handle it.
            if (CheckIfControlsHasValue(iPOSServerInvokingBlock.MandatoryFieldControls))
            {
                XmlDocument xmlDocLoader = new XmlDocument();
                xmlDocLoader.CreateXmlDeclaration(iPOSServerInvokingBlock.XmlVersion, iPOSServerInvokingBlock.XmlEncoding, null);
                // The root takes the block's RootElementName, and its name is passed to
                // SortByTabIndex as the root of the rebuilt document.
                XmlElement rootel = xmlDocLoader.CreateElement(iPOSServerInvokingBlock.RootElement);
                xmlDocLoader.AppendChild(rootel);

                foreach (Control c in iPOSServerInvokingBlock.ParameterFieldControls)
                {
                    XmlElement el = xmlDocLoader.CreateElement(c.Name);

                    // These four fields are read as integers, with unparsable text becoming 0, and
                    // are rewritten with their format: format "0000" turns "12" into "0012". The
                    // result is written back into the control, so the user sees it too.
                    if (el.Name == "TerminalNo" || el.Name == "TransactionID" || el.Name == "CorpID" || el.Name == "StoreID")
                    {
                        int num = 0;
                        int.TryParse(c.Text, out num);
                        c.Text = num.ToString(iPOSServerInvokingBlock.FieldFormats[c.Name].ToString());
                    }
                    else if (el.Name == "UserID" || el.Name == "Password" || el.Name == "Machine" || el.Name == "ReceiptNumber" || el.Name == "GoodsType")
                    {
                        string sFormat = iPOSServerInvokingBlock.FieldFormats[c.Name].ToString();
                        if (sFormat != string.Empty)
                            c.Text = c.Text.PadLeft(sFormat.Length, sFormat[0]);
                    }

                    // Date and numeric controls get their typed value formatted here, while other
                    // controls keep their text as is.
                    if (c is DateTimeEdit)
                        el.InnerText = ((DateTimeEdit)c).Value.ToString(iPOSServerInvokingBlock.FieldFormats[c.Name].ToString());
                    else if (c is NumericEdit)
                        el.InnerText = ((NumericEdit)c).DecimalValue.ToString(iPOSServerInvokingBlock.FieldFormats[c.Name].ToString());
                    else
                        el.InnerText = c.Text;

                    rootel.AppendChild(el);
                }
                // The content is replaced by the tab-ordered rebuild, which reads each control's
                // Text. Values changed above survive only where they were written back into
                // c.Text, not through el.InnerText.
                xmlDocLoader.InnerXml = SortByTabIndex(iPOSServerInvokingBlock, xmlDocLoader.DocumentElement.Name);
                return xmlDocLoader;
            }
            return null;
        }

        /// <summary>
        /// Returns the XML of a root named receiptTag with one child per parameter control in
        /// ascending TabIndex, each holding the control's current text and carrying no XML
        /// declaration.
        /// </summary>
        static string SortByTabIndex(IPOSServerInvokingBlock iPOSServerInvokingBlock, string receiptTag)
        {
            //Sorts the XML
            XmlDocument tempXmlDocLoader = new XmlDocument();
            XmlElement tempRootEl = tempXmlDocLoader.CreateElement(receiptTag);
            List<Control> tempControl = new List<Control>();
            tempControl.AddRange(iPOSServerInvokingBlock.ParameterFieldControls);
            // List.Sort is not stable, so controls sharing a TabIndex may come out in either order
            // relative to each other.
            tempControl.Sort(
                delegate(Control a, Control b)
                {
                    return a.TabIndex.CompareTo(b.TabIndex);
                }
                );

            for (int i = 0; i < tempControl.Count; ++i)
            {
                XmlElement element = tempXmlDocLoader.CreateElement(tempControl[i].Name);
                // Every '/' is removed, so a slash-separated date becomes a plain run of digits.
                if (tempControl[i].Name == "PurchaseDate")
                {
                    element.InnerText = tempControl[i].Text.Replace("/", string.Empty);
                }
                else
                {
                    element.InnerText = tempControl[i].Text;
                }
                tempRootEl.AppendChild(element);
                // With no parameter controls the loop never runs, the root is never attached and
                // the returned string is empty.
                tempXmlDocLoader.AppendChild(tempRootEl);
            }
            return tempXmlDocLoader.InnerXml;
        }

        /// <summary>
        /// Returns true when every control has non-empty text, and also for an empty array; it
        /// stops at the first empty one. Whitespace counts as a value.
        /// </summary>
        public static bool CheckIfControlsHasValue(Control[] mandatoryFieldControls)
        {
            bool ret = true;
            if (mandatoryFieldControls.Length > 0)
            {
                foreach (Control c in mandatoryFieldControls)
                {
                    ret = !string.IsNullOrEmpty(c.Text);
                    if (!ret)
                        break;
                }
            }

            return ret;
        }
        #endregion
    }
}
