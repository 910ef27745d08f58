/*
 * Holds XML-serializable option records for display configuration: per-field settings, command
 * items with hot keys, screen blocks that group option objects, and an empty payment type. Each
 * serialized value lives in a public double-underscore field carrying XmlElement attributes. A
 * matching XmlIgnore property wraps the field for callers. For value-type and string members, the
 * property setter also raises a companion "__XSpecified" flag, which XmlSerializer reads to decide
 * whether to write the element and sets when it reads one. Reference-typed option members instead
 * use getters that create an empty instance on first read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using log4net;
using System.Windows.Forms;
using System.Xml.Serialization;

using CyroNia.common;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
	/// <summary>
	/// One configurable field in a display. Code that assigns through the public properties gets
	/// both the value and its "__XSpecified" flag set. Assigning the "__" fields directly leaves
	/// the flag as it was, so a value set that way is not written unless the flag is also set by
	/// hand.
	/// </summary>
	[System.Serializable()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="CustomFieldOptionsType")]
	public class CustomFieldOptionsType {
		/// <summary>
		/// Serialized as the qualified element "Field". It is written only while __FieldSpecified
		/// is true, so a non-null string can still be left out of the output.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlElementAttribute(ElementName="Field", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public string __Field;

		/// <summary>
		/// Follows XmlSerializer's "&lt;member&gt;Specified" naming, here "__Field" plus
		/// "Specified". It is false after construction, set by the Field setter, and set by the
		/// serializer when a Field element is read.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool __FieldSpecified;

		/// <summary>
		/// An int element that, like every value-type field here, would otherwise always be
		/// written. For example, 0 is emitted only after Index = 0 has been assigned, which lets
		/// "absent" be told apart from a stored zero.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(ElementName="Index", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="int")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public int __Index;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool __IndexSpecified;

		/// <summary>
		/// A boolean where false and "not given" differ. On reading, the serializer sets
		/// __VisibleSpecified only when a Visible element exists, so a caller can check that flag
		/// before trusting the false default.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(ElementName="Visible", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="boolean")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __Visible;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __VisibleSpecified;

		[System.Xml.Serialization.XmlElementAttribute(ElementName="Enabled", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="boolean")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __Enabled;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool __EnabledSpecified;

		/// <summary>
		/// An enum element written by member name. When __TypeSpecified is false it is omitted, and
		/// the field keeps the enum's default value.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(ElementName="Type", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public DisplayOptions.CustomFieldType __Type;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __TypeSpecified;

		/// <summary>
		/// IsNullable=true makes a null value serialize as an element marked xsi:nil instead of
		/// being dropped. That only happens while __TextSpecified is true; with the flag false the
		/// element is left out entirely.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlElementAttribute(ElementName="Text", IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public string __Text;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __TextSpecified;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlElementAttribute(ElementName="DefaultTextType", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public DisplayOptions.DefaultTextType __DefaultTextType;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool __DefaultTextTypeSpecified;

		[System.Xml.Serialization.XmlElementAttribute(ElementName="UILocalName", IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __UILocalName;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool __UILocalNameSpecified;

		[System.Xml.Serialization.XmlElementAttribute(ElementName="EditableConfigElement", IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __EditableConfigElement;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool __EditableConfigElementSpecified;

		/// <summary>
		/// System.Drawing.Size is a struct, so it is never null. XmlSerializer writes it through
		/// its public read/write Width and Height properties, and the Specified flag alone controls
		/// whether it appears.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(ElementName="Size", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.Drawing.Size __Size;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __SizeSpecified;

		/// <summary>
		/// Point is written through its X and Y properties. A location of (0,0) is written only
		/// after the Location setter, or a read element, has set __LocationSpecified.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlElementAttribute(ElementName="Location", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public System.Drawing.Point __Location;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __LocationSpecified;

		[System.Xml.Serialization.XmlElementAttribute(ElementName="IncludedOnParameter", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="boolean")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __IncludedOnParameter;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool __IncludedOnParameterSpecified;

		/// <summary>
		/// A string element with IsNullable left at its default of false. If the flag is set but
		/// the value is null, no element is written.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlElementAttribute(ElementName="PasswordChar", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public string __PasswordChar;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool __PasswordCharSpecified;

		/// <summary>
		/// An enum element that is omitted unless __ButtonActionTypeSpecified is true.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(ElementName="ButtonActionType", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public DisplayOptions.ButtonActionType __ButtonActionType;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __ButtonActionTypeSpecified;

		/// <summary>
		/// This reference field has no Specified flag. It is written whenever it is non-null and
		/// omitted when null, because IsNullable is false.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.DataValidationType), ElementName="DataValidation", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public DisplayOptions.DataValidationType __DataValidation;

        /// <summary>
        /// Declared ahead of __GoodsType, but the serializer ties it to that field by name alone.
        /// It is set by the GoodsType setter and when GoodsType elements are read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __GoodsTypeSpecified;

		/// <summary>
		/// Applying XmlElement to an array makes each item a repeated GoodsType element with no
		/// wrapping element. The array is written only while __GoodsTypeSpecified is true.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.GoodsTypeOfTypeItem), ElementName="GoodsType", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public GoodsTypeOfTypeItem[] __GoodsType;

		/// <summary>
		/// XmlIgnore keeps the serializer from also emitting this wrapper. Without it, a second
		/// element could appear alongside the one from __Field.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public string Field {
			get {
				return this.__Field;
			}
			// Any assignment marks the field as present, including null or a value equal to the
			// current one. There is no way to clear the flag through the property.
			set {
				this.__Field = value;
				this.__FieldSpecified = true;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public int Index {
			get {
				return this.__Index;
			}
			set {
				this.__Index = value;
				this.__IndexSpecified = true;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool Visible {
			get {
				return this.__Visible;
			}
			set {
				this.__Visible = value;
				this.__VisibleSpecified = true;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool Enabled {
			get {
				return this.__Enabled;
			}
			set {
				this.__Enabled = value;
				this.__EnabledSpecified = true;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.CustomFieldType Type {
			get {
				return this.__Type;
			}
			set {
				this.__Type = value;
				this.__TypeSpecified = true;
			}
		}

		/// <summary>
		/// Assigning null here sets __TextSpecified, so the result is an explicit nil Text element
		/// rather than an omitted one.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public string Text {
			get {
				return this.__Text;
			}
			set {
				this.__Text = value;
				this.__TextSpecified = true;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.DefaultTextType DefaultTextType {
			get {
				return this.__DefaultTextType;
			}
			set {
				this.__DefaultTextType = value;
				this.__DefaultTextTypeSpecified = true;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public string UILocalName {
			get {
				return this.__UILocalName;
			}
			set {
				this.__UILocalName = value;
				this.__UILocalNameSpecified = true;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public string EditableConfigElement {
			get {
				return this.__EditableConfigElement;
			}
			set {
				this.__EditableConfigElement = value;
				this.__EditableConfigElementSpecified = true;
			}
		}

		/// <summary>
		/// Setting Size.Empty still marks the member as specified, so a zero width and height is
		/// written.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Drawing.Size Size {
			get {
				return this.__Size;
			}
			set {
				this.__Size = value;
				this.__SizeSpecified = true;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public System.Drawing.Point Location {
			get {
				return this.__Location;
			}
			set {
				this.__Location = value;
				this.__LocationSpecified = true;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool IncludedOnParameter {
			get {
				return this.__IncludedOnParameter;
			}
			set {
				this.__IncludedOnParameter = value;
				this.__IncludedOnParameterSpecified = true;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public string PasswordChar {
			get {
				return this.__PasswordChar;
			}
			set {
				this.__PasswordChar = value;
				this.__PasswordCharSpecified = true;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.ButtonActionType ButtonActionType {
			get {
				return this.__ButtonActionType;
			}
			set {
				this.__ButtonActionType = value;
				this.__ButtonActionTypeSpecified = true;
			}
		}

		/// <summary>
		/// The getter never returns null. Reading the property creates and stores an empty
		/// DataValidationType, and from then on the object is non-null and will be serialized.
		/// Reading it alone therefore changes what gets written.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.DataValidationType DataValidation {
			get {
                if (this.__DataValidation == null)
                {
                    this.__DataValidation = new DataValidationType();
                }
				return this.__DataValidation;
			}
			// Assigning null removes the element from the next serialization. The next get then
			// creates a fresh empty instance.
			set {
				this.__DataValidation = value;
			}
		}

		/// <summary>
		/// Unlike DataValidation, this getter does not create anything, so it can return null when
		/// no GoodsType elements were read or assigned.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public GoodsTypeOfTypeItem[] GoodsType {
			get {
				return this.__GoodsType;
			}
			// The flag is set even when value is null. A null array then writes nothing, since
			// there are no items to emit.
			set {
				this.__GoodsType = value;
                this.__GoodsTypeSpecified = true;
			}
		}
	}

	/// <summary>
	/// One command setting: which command, whether it is enabled, and the hot keys bound to it.
	/// GetKeys turns the hot key list into a single Windows Forms Keys value.
	/// </summary>
	[System.Serializable()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="CommandItemType")]
	public class CommandItemType {
		/// <summary>
		/// The constructor sets __CommandSpecified to true, so this element is always written, even
		/// when only the enum default is present.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(ElementName="Command", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public DisplayOptions.Command __Command;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool __CommandSpecified;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlElementAttribute(ElementName="Enabled", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="boolean")]
		public bool __Enabled;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __EnabledSpecified;

		/// <summary>
		/// Because the attribute is on a collection, each item is written as a HotKey element
		/// directly under the command, with no wrapper element. There is no Specified flag, so a
		/// non-null collection is always written, even when empty.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.HotKeyType), ElementName="HotKey", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public DisplayOptions.HotKeyCollection __HotKeyCollection;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.Command Command {
			get {
				return this.__Command;
			}
			set {
				this.__Command = value;
				this.__CommandSpecified = true;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool Enabled {
			get {
				return this.__Enabled;
			}
			set {
				this.__Enabled = value;
				this.__EnabledSpecified = true;
			}
		}

		/// <summary>
		/// The lazy getter always hands back a collection. Reading it on a fresh instance creates
		/// an empty list, which will then be serialized.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.HotKeyCollection HotKeyCollection {
			get {
				if (this.__HotKeyCollection == null) {
					this.__HotKeyCollection = new HotKeyCollection();
				}
				return this.__HotKeyCollection;
			}
			set {
				this.__HotKeyCollection = value;
			}
		}

		/// <summary>
		/// Starting with __CommandSpecified true means a Command element is output for every
		/// instance. Other value members keep their flags false until assigned.
		/// </summary>
		public CommandItemType() {
			this.__CommandSpecified = true;
		}

		/// <summary>
		/// A read-only view of the flag that shows whether Enabled was set or read from XML. This
		/// lets callers tell an explicit false apart from a missing element.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EnabledSpecified {
			get {
				return this.__EnabledSpecified;
			}
		}

        /// <summary>
        /// Gets the Keys.
        /// </summary>
        public Keys GetKeys()
        {
            // Starts from Keys.None, whose value is zero, so an empty hot key list returns
            // Keys.None.
            Keys keys = Keys.None;
            // HotKeyCollection is read through the property, which creates an empty collection
            // when none exists. The result is that an absent list gives Keys.None.
            if (!object.Equals(this.HotKeyCollection, null))
            {
                foreach (DisplayOptions.HotKeyType type in this.HotKeyCollection)
                {
                    // Each hot key's name is parsed case-insensitively as a Keys member and OR-ed
                    // in. For example, items named Control and S would give Keys.Control | Keys.S.
                    // A repeated item changes nothing, since OR-ing it again has no effect. A name
                    // with no matching Keys member makes Enum.Parse throw, and the exception
                    // leaves this method.
                    keys |= (Keys)Enum.Parse(typeof(Keys), type.ToString(), true);
                }
            }
            // The combined value can be compared directly against the KeyData of a Windows Forms
            // key event.
            return (keys);
        }
	}

	/// <summary>
	/// A block of a display, identified by Type and ID, with an optional wizard step and a set of
	/// option objects. Several option members share the same class: TextBlockOptionsType,
	/// GridOptionsType or CustomTextBlockOptionsType. Each option getter creates an empty instance
	/// on first read.
	/// </summary>
	[System.Serializable()]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="BlockType")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public class BlockType {
		/// <summary>
		/// There is no Specified flag here. The constructor sets an empty string, so Type is
		/// written as an empty element unless it is later set to null, in which case it is omitted.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(ElementName="Type", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __Type;

		[System.Xml.Serialization.XmlElementAttribute(ElementName="ID", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __ID;

		/// <summary>
		/// The only value-type member of BlockType. Step 0 is written only once
		/// __WizardStepSpecified is true.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlElementAttribute(ElementName="WizardStep", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="int")]
		public int __WizardStep;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __WizardStepSpecified;

		/// <summary>
		/// Option objects are written when non-null and omitted when null. This holds because
		/// IsNullable is false and there is no Specified flag on the serialized field.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.TextBlockOptionsType), ElementName="TouristBlockOptions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public DisplayOptions.TextBlockOptionsType __TouristBlockOptions;

		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.TextBlockOptionsType), ElementName="AddressBlockOptions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public DisplayOptions.TextBlockOptionsType __AddressBlockOptions;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.TextBlockOptionsType), ElementName="BankTransferBlockOptions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public DisplayOptions.TextBlockOptionsType __BankTransferBlockOptions;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.TextBlockOptionsType), ElementName="CreditCardBlockOptions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public DisplayOptions.TextBlockOptionsType __CreditCardBlockOptions;

		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.TextBlockOptionsType), ElementName="AlternativeAddressBlockOptions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public DisplayOptions.TextBlockOptionsType __AlternativeAddressBlockOptions;

		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.TextBlockOptionsType), ElementName="VatOffParameterBlockOptions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public DisplayOptions.TextBlockOptionsType __VatOffParameterBlockOptions;

		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.TextBlockOptionsType), ElementName="ServiceBlockOptions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public DisplayOptions.TextBlockOptionsType __ServiceBlockOptions;

		/// <summary>
		/// Amount, detailed amount and Nordic options use the grid option type. The text-style
		/// blocks use TextBlockOptionsType, and login and receipt use CustomTextBlockOptionsType.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.GridOptionsType), ElementName="AmountBlockOptions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public DisplayOptions.GridOptionsType __AmountBlockOptions;

		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.GridOptionsType), ElementName="DetailedAmountBlockOptions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public DisplayOptions.GridOptionsType __DetailedAmountBlockOptions;

		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.CustomTextBlockOptionsType), ElementName="LoginBlockOptions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public CustomTextBlockOptionsType __LoginBlockOptions;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.CustomTextBlockOptionsType), ElementName="ReceiptBlockOptions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public DisplayOptions.CustomTextBlockOptionsType __ReceiptBlockOptions;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.GridOptionsType), ElementName="NordicBlockOptions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public DisplayOptions.GridOptionsType __NordicBlockOptions;

		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.TextBlockOptionsType), ElementName="RefundAmountBlockOptions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public DisplayOptions.TextBlockOptionsType __RefundAmountBlockOptions;

		/// <summary>
		/// The element name is "AdvancedChequeSearch" while the field ends in "Block". Renaming the
		/// field does not change the XML, but changing ElementName breaks reading of existing
		/// documents.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(DisplayOptions.TextBlockOptionsType), ElementName="AdvancedChequeSearch", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public DisplayOptions.TextBlockOptionsType __AdvancedChequeSearchBlock;

		/// <summary>
		/// This setter does not touch any flag. Whether the element appears depends only on whether
		/// the string is null.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public string Type {
			get {
				return this.__Type;
			}
            set
            {
                this.__Type = value;
            }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public string ID {
			get {
				return this.__ID;
			}
            set
            {
                this.__ID = value;
            }
		}

		/// <summary>
		/// Setting any step, including 0, marks the member for output.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public int WizardStep {
			get {
				return this.__WizardStep;
			}
			set {
				this.__WizardStep = value;
				this.__WizardStepSpecified = true;
			}
		}

		/// <summary>
		/// The same lazy pattern is used for every block option property below. The first get
		/// stores a new empty object, which is then written on the next serialization. Use the
		/// matching "...Specified" property to test for presence without triggering creation.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.TextBlockOptionsType TouristBlockOptions {
			get {
				if (this.__TouristBlockOptions == null) {
					this.__TouristBlockOptions = new TextBlockOptionsType();
				}
				return this.__TouristBlockOptions;
			}
			set {
				this.__TouristBlockOptions = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.TextBlockOptionsType AddressBlockOptions {
			get {
				if (this.__AddressBlockOptions == null) {
					this.__AddressBlockOptions = new TextBlockOptionsType();
				}
				return this.__AddressBlockOptions;
			}
			set {
				this.__AddressBlockOptions = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.TextBlockOptionsType BankTransferBlockOptions {
			get {
                if (this.__BankTransferBlockOptions == null)
                {
                    this.__BankTransferBlockOptions = new TextBlockOptionsType();
                }
				return this.__BankTransferBlockOptions;
			}
			set {
				this.__BankTransferBlockOptions = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.TextBlockOptionsType CreditCardBlockOptions {
			get {
                if (this.__CreditCardBlockOptions == null)
                {
                    this.__CreditCardBlockOptions = new TextBlockOptionsType();
                }
				return this.__CreditCardBlockOptions;
			}
			set {
				this.__CreditCardBlockOptions = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.TextBlockOptionsType AlternativeAddressBlockOptions {
			get {
				if (this.__AlternativeAddressBlockOptions == null) {
					this.__AlternativeAddressBlockOptions = new TextBlockOptionsType();
				}
				return this.__AlternativeAddressBlockOptions;
			}
			set {
				this.__AlternativeAddressBlockOptions = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.TextBlockOptionsType VatOffParameterBlockOptions {
			get {
				if (this.__VatOffParameterBlockOptions == null) {
					this.__VatOffParameterBlockOptions = new TextBlockOptionsType();
				}
				return this.__VatOffParameterBlockOptions;
			}
			set {
				this.__VatOffParameterBlockOptions = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.TextBlockOptionsType ServiceBlockOptions {
			get {
				if (this.__ServiceBlockOptions == null) {
					this.__ServiceBlockOptions = new TextBlockOptionsType();
				}
				return this.__ServiceBlockOptions;
			}
			set {
				this.__ServiceBlockOptions = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.GridOptionsType AmountBlockOptions {
			get {
				if (this.__AmountBlockOptions == null) {
					this.__AmountBlockOptions = new GridOptionsType();
				}
				return this.__AmountBlockOptions;
			}
			set {
				this.__AmountBlockOptions = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.GridOptionsType DetailedAmountBlockOptions {
			get {
				if (this.__DetailedAmountBlockOptions == null) {
					this.__DetailedAmountBlockOptions = new GridOptionsType();
				}
				return this.__DetailedAmountBlockOptions;
			}
			set {
				this.__DetailedAmountBlockOptions = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.CustomTextBlockOptionsType LoginBlockOptions {
			get {
				if (this.__LoginBlockOptions == null) {
					this.__LoginBlockOptions = new CustomTextBlockOptionsType();
				}
				return this.__LoginBlockOptions;
			}
			set {
				this.__LoginBlockOptions = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.CustomTextBlockOptionsType ReceiptBlockOptions {
			get {
				if (this.__ReceiptBlockOptions == null) {
					this.__ReceiptBlockOptions = new CustomTextBlockOptionsType();
				}
				return this.__ReceiptBlockOptions;
			}
			set {
				this.__ReceiptBlockOptions = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.GridOptionsType NordicBlockOptions {
			get {
				if (this.__NordicBlockOptions == null) {
					this.__NordicBlockOptions = new GridOptionsType();
				}
				return this.__NordicBlockOptions;
			}
			set {
				this.__NordicBlockOptions = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.TextBlockOptionsType RefundAmountBlockOptions {
			get {
				if (this.__RefundAmountBlockOptions == null) {
					this.__RefundAmountBlockOptions = new TextBlockOptionsType();
				}
				return this.__RefundAmountBlockOptions;
			}
			set {
				this.__RefundAmountBlockOptions = value;
			}
		}

		/// <summary>
		/// The public name drops the "Block" suffix of the backing field. Code and XML both use
		/// "AdvancedChequeSearch".
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public DisplayOptions.TextBlockOptionsType AdvancedChequeSearch {
			get {
				if (this.__AdvancedChequeSearchBlock == null) {
					this.__AdvancedChequeSearchBlock = new TextBlockOptionsType();
				}
				return this.__AdvancedChequeSearchBlock;
			}
			set {
				this.__AdvancedChequeSearchBlock = value;
			}
		}

		/// <summary>
		/// Going through the setters gives Type and ID non-null empty strings. Both elements are
		/// therefore present even for a block built in code with nothing else set.
		/// </summary>
		public BlockType() {
			this.Type = string.Empty;
			this.ID = string.Empty;
		}

		/// <summary>
		/// Each of these "...Specified" properties tests the backing field directly rather than the
		/// lazy getter, so checking presence never creates an empty option object. The check does
		/// not include the VAT-off parameter or the advanced cheque search block.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ServiceBlockOptionsSpecified {
			get {
				return (!object.Equals(this.__ServiceBlockOptions, null));
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool TouristBlockOptionsSpecified {
			get {
				return (!object.Equals(this.__TouristBlockOptions, null));
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AddressBlockOptionsSpecified {
			get {
				return (!object.Equals(this.__AddressBlockOptions, null));
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AmountBlockOptionsSpecified {
			get {
				return (!object.Equals(this.__AmountBlockOptions, null));
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DetailedAmountBlockOptionsSpecified {
			get {
				return (!object.Equals(this.__DetailedAmountBlockOptions, null));
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool LoginBlockOptionsSpecified {
			get {
				return (!object.Equals(this.__LoginBlockOptions, null));
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ReceiptBlockOptionsSpecified {
			get {
				return (!object.Equals(this.__ReceiptBlockOptions, null));
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool BankTransferBlockOptionsSpecified {
			get {
				return (!object.Equals(this.__BankTransferBlockOptions, null));
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CreditCardBlockOptionsSpecified {
			get {
				return (!object.Equals(this.__CreditCardBlockOptions, null));
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AlternativeAddressBlockOptionsSpecified {
			get {
				return (!object.Equals(this.__AlternativeAddressBlockOptions, null));
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NordicBlockOptionsSpecified {
			get {
				return (!object.Equals(this.__NordicBlockOptions, null));
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RefundAmountBlockOptionsSpecified {
			get {
				return (!object.Equals(this.__RefundAmountBlockOptions, null));
			}
		}
	}

	/// <summary>
	/// A type with no members, so it serializes to an empty PaymentType element. It only fixes the
	/// XML type name.
	/// </summary>
	[System.Serializable()]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="PaymentType")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class PaymentType
    {
        public PaymentType()
        {
        }
    }
}
