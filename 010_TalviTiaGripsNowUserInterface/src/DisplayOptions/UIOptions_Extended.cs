using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.IO;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions {
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlType(TypeName = "AdditionalValidationType")]
    public class AdditionalValidationType
    {
        [XmlElement(ElementName = "Name", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __Name;

        [XmlElement(ElementName = "Treshold", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __Treshold;

        [XmlElement(ElementName = "Condition", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __Condition;

        [XmlElement(ElementName = "Action", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __Action;

        [XmlElement(ElementName = "RequiredForIssuing", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "boolean")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __RequiredForIssuing;

        [XmlIgnore]
        public string Name
        {
            get {return this.__Name;}
            set {this.__Name = value;}
        }

        [XmlIgnore]
        public string Treshold
        {
            get {return this.__Treshold;}
            set {this.__Treshold = value;}
        }

        [XmlIgnore]
        public string Condition
        {
            get {return this.__Condition;}
            set {this.__Condition = value;}
        }

        [XmlIgnore]
        public string Action
        {
            get {return this.__Action;}
            set {this.__Action = value;}
        }

        [XmlIgnore]
        public bool RequiredForIssuing
        {
            get {return this.__RequiredForIssuing;}
            set {this.__RequiredForIssuing = value;}
        }

        public AdditionalValidationType()
        {
            this.Name = string.Empty;
            this.Treshold = string.Empty;
            this.Condition = string.Empty;
            this.Action = string.Empty;
            this.RequiredForIssuing = false;
        }
    }

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class PortOfEntryType {
		
		private PortOfEntryTypeItem[] itemField;
		
		private string defaultField;
		
		[System.Xml.Serialization.XmlElementAttribute("Item")]
		public PortOfEntryTypeItem[] Item {
			get {
				return this.itemField;
			}
			set {
				this.itemField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
		public string @default {
			get {
				return this.defaultField;
			}
			set {
				this.defaultField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class PortOfEntryTypeItem : TalviTia.GripsNow.Interfaces.Interfaces.Data.IAdvancedPicker {
		
		private string idField;
		
		private string valueField;
		
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
		public string Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Name {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class UnitOfMeasureType {
		
		private UnitOfMeasureTypeItem[] itemField;
		
		private string defaultField;
		
		[System.Xml.Serialization.XmlElementAttribute("Item")]
		public UnitOfMeasureTypeItem[] Item {
			get {
				return this.itemField;
			}
			set {
				this.itemField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
		public string @default {
			get {
				return this.defaultField;
			}
			set {
				this.defaultField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class UnitOfMeasureTypeItem {
		
		private string idField;
		
		private string valueField;
		
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
		public string Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Name {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class StatusOfResidenceType {
		
		private StatusOfResidenceTypeItem[] itemField;
		
		private string defaultField;
		
		[System.Xml.Serialization.XmlElementAttribute("Item")]
		public StatusOfResidenceTypeItem[] Item {
			get {
				return this.itemField;
			}
			set {
				this.itemField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
		public string @default {
			get {
				return this.defaultField;
			}
			set {
				this.defaultField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class StatusOfResidenceTypeItem : TalviTia.GripsNow.Interfaces.Interfaces.Data.IAdvancedPicker {
		
		private string idField;
		
		private string valueField;
		
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
		public string Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Name {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class GoodsTypeOfTypeItem : TalviTia.GripsNow.Interfaces.Interfaces.Data.IAdvancedPicker {
		
		private GoodsTypeOfTypeItem[] itemField;
		
		private string defaultField;
		
		private string idField;
		
		private string valueField;
		
		[System.Xml.Serialization.XmlElementAttribute("Item")]
		public GoodsTypeOfTypeItem[] Item {
			get {
				return this.itemField;
			}
			set {
				this.itemField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
		public string @default {
			get {
				return this.defaultField;
			}
			set {
				this.defaultField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
		public string Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Name {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class MeasurementTypeOfTypeItem : TalviTia.GripsNow.Interfaces.Interfaces.Data.IAdvancedPicker {
		
		private MeasurementTypeOfTypeItem[] itemField;
		
		private string defaultField;
		
		private string idField;
		
		private string valueField;
		
		[System.Xml.Serialization.XmlElementAttribute("Item")]
		public MeasurementTypeOfTypeItem[] Item {
			get {
				return this.itemField;
			}
			set {
				this.itemField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
		public string @default {
			get {
				return this.defaultField;
			}
			set {
				this.defaultField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
		public string Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Name {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class PurchasePaymentMethodType {
		
		private PurchasePaymentMethodTypeItem[] itemField;
		
		private string defaultField;
		
		[System.Xml.Serialization.XmlElementAttribute("Item")]
		public PurchasePaymentMethodTypeItem[] Item {
			get {
				return this.itemField;
			}
			set {
				this.itemField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
		public string @default {
			get {
				return this.defaultField;
			}
			set {
				this.defaultField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class PurchasePaymentMethodTypeItem {
		
		private string idField;
		
		private string valueField;
		
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
		public string Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Name {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}

    [Serializable]
    [XmlType(TypeName="WindowSize")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class WindowSize
    {
        [XmlElement(ElementName="Width", IsNullable=false, Form=XmlSchemaForm.Qualified)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int __Width;

        [XmlElement(ElementName = "Height", IsNullable = false, Form = XmlSchemaForm.Qualified)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int __Height;

        [XmlIgnore]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __WidthSpecified;

        [XmlIgnore]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __HeightSpecified;

        [XmlIgnore]
        public int Width
        {
            get {return this.__Width;}
            set
            {
                this.__Width = value;
                this.__WidthSpecified = true;
            }
        }

        [XmlIgnore]
        public int Height 
        {
            get {return this.__Height;}
            set
            {
                this.__Height = value;
                this.__HeightSpecified = true;
            }
        }

        public WindowSize()
        {
            this.__WidthSpecified = true;
            this.__HeightSpecified = true;
        }
    }
    
    [Serializable]
    [XmlRoot(ElementName = "UIOptions", IsNullable = false)]
    public class UIOptions
    {
        [System.Xml.Serialization.XmlElementAttribute(Type = typeof(CommandItemType), ElementName = "CommandBar", IsNullable = false, Form = XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public CommandItemTypeCollection __CommandBarCollection;

        [System.Xml.Serialization.XmlElementAttribute(Type = typeof(BlockType), ElementName="Block", IsNullable = false, Form = XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public BlockTypeCollection __BlockCollection;

        [System.Xml.Serialization.XmlElementAttribute(Type = typeof(AdditionalValidationType), ElementName = "AdditionalValidation", IsNullable = false, Form = XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public AdditionalValidationTypeCollection __AdditionalValidationCollection;

        [System.Xml.Serialization.XmlElement(Type = typeof(ToolStripButtonsOptionsType), ElementName = "ToolStripButtons", IsNullable = false, Form = XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public List<ToolStripButtonsOptionsType> __toolStripButtons;

        [System.Xml.Serialization.XmlIgnore]
        public CommandItemTypeCollection CommandBarCollection
        {
            get
            {
                if (this.__CommandBarCollection == null)
                {
                    this.__CommandBarCollection = new CommandItemTypeCollection();
                }
                return this.__CommandBarCollection;
            }
            set
            {
                this.__CommandBarCollection = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public BlockTypeCollection BlockCollection
        {
            get
            {
                if (this.__BlockCollection == null)
                {
                    this.__BlockCollection = new BlockTypeCollection();
                }
                return this.__BlockCollection;
            }
            set
            {
                this.__BlockCollection = value;
            }
        }

        [XmlIgnore]
        public AdditionalValidationTypeCollection AdditionalValidationCollection
        {
            get
            {
                if (this.__AdditionalValidationCollection == null)
                {
                    this.__AdditionalValidationCollection = new AdditionalValidationTypeCollection();
                }
                return this.__AdditionalValidationCollection;
            }
            set
            {
                this.__AdditionalValidationCollection = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public List<ToolStripButtonsOptionsType> ToolStripButtons
        {
            get
            {
                if (this.__toolStripButtons == null)
                {
                    this.__toolStripButtons = new List<ToolStripButtonsOptionsType>();
                }
                return this.__toolStripButtons;
            }
            set
            {
                this.__toolStripButtons = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public WindowSize __WindowSize;

        [XmlElement(ElementName = "WindowSize", IsNullable = false, Form = XmlSchemaForm.Qualified, Type = typeof(WindowSize))]
        public WindowSize WindowSize
        {
            get
            {
                if (this.__WindowSize == null)
                {
                    this.__WindowSize = new WindowSize();
                }
                return this.__WindowSize;
            }
            set { this.__WindowSize = value; }
        }
        
        private PortOfEntryType portOfEntryField;

        private UnitOfMeasureType unitOfMeasureField;

        private StatusOfResidenceType statusOfResidenceField;

        private GoodsTypeOfTypeItem goodsTypeField;

        private PurchasePaymentMethodType purchasePaymentMethodField;

        public PortOfEntryType PortOfEntry
        {
            get
            {
                return this.portOfEntryField;
            }
            set
            {
                this.portOfEntryField = value;
            }
        }

        public UnitOfMeasureType MeasurementUnit
        {
            get
            {
                return this.unitOfMeasureField;
            }
            set
            {
                this.unitOfMeasureField = value;
            }
        }

        public StatusOfResidenceType StatusOfResidence
        {
            get
            {
                return this.statusOfResidenceField;
            }
            set
            {
                this.statusOfResidenceField = value;
            }
        }

        public GoodsTypeOfTypeItem GoodsType
        {
            get
            {
                return this.goodsTypeField;
            }
            set
            {
                this.goodsTypeField = value;
            }
        }

        public PurchasePaymentMethodType PurchasePaymentMethod
        {
            get
            {
                return this.purchasePaymentMethodField;
            }
            set
            {
                this.purchasePaymentMethodField = value;
            }
        }

        [XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __ShowStandardToolbarSpecified;

        [XmlIgnoreAttribute()]
        public bool __ShowStandardToolbar;

        [XmlElement(ElementName = "ShowStandardToolbar", IsNullable = false, Form = XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool ShowStandardToolbar
        {
            get
            {
                return this.__ShowStandardToolbar;
            }
            set
            {
                this.__ShowStandardToolbar = value;
                this.__ShowStandardToolbarSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool __UseOnTheFlyCalcSpecified;

        [XmlIgnoreAttribute()]
        public bool __UseOnTheFlyCalc;
        
        [XmlElementAttribute(ElementName="UseOnTheFlyCalc", IsNullable = false, Form = XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool UseOnTheFlyCalc
        {
            get
            {
                return this.__UseOnTheFlyCalc;
            }
            set
            {
                this.__UseOnTheFlyCalc = value;
                this.__UseOnTheFlyCalcSpecified = true;
            }
        }
        
        [XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __EnableLocalGoodsManagementSpecified;

        [XmlIgnoreAttribute()]
        public bool __EnableLocalGoodsManagement;

        [XmlElement(ElementName = "EnableLocalGoodsManagement", IsNullable = false, Form = XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool EnableLocalGoodsManagement
        {
            get
            {
                return this.__EnableLocalGoodsManagement;
            }
            set
            {
                this.__EnableLocalGoodsManagement = value;
                this.__EnableLocalGoodsManagementSpecified = true;
            }
        }
        
        [XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool ___ShowBottomToolbarSpecified;

        [XmlIgnoreAttribute()]
        public bool __ShowBottomToolbar;
        
        [XmlElement(ElementName="ShowBottomToolbar", IsNullable = false, Form = XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool ShowBottomToolbar
        {
            get
            {
                return this.__ShowBottomToolbar;
            }
            set
            {
                this.__ShowBottomToolbar = value;
                this.___ShowBottomToolbarSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        private bool ___AutoCountrySelectionSpecified;

        [XmlIgnoreAttribute()]
        public bool ___AutoCountrySelection;
        
        [XmlElement(ElementName="AutoCountrySelection", IsNullable = false, Form = XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool AutoCountrySelection
        {
            get
            {
                return this.___AutoCountrySelection;
            }
            set
            {
                this.___AutoCountrySelection = value;
                this.___AutoCountrySelectionSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool __AutoTouristSearchEnabled;

        [XmlElement(ElementName="AutoTouristSearchEnabled", IsNullable=false, Form=XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool AutoTouristSearchEnabled 
        {
            get 
            { 
                return __AutoTouristSearchEnabled; 
            }
            set
            {
                __AutoTouristSearchEnabled = value;                
            }
        }

        [XmlIgnoreAttribute()]
        public bool __TravellerIdentityCheckEnabled;

        [XmlElement(ElementName = "TravellerIdentityCheckEnabled", IsNullable = false, Form = XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool TravellerIdentityCheckEnabled
        {
            get
            {
                return __TravellerIdentityCheckEnabled;
            }
            set
            {
                __TravellerIdentityCheckEnabled = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool __ContingencyIssuingEnabled;

        [XmlElement(ElementName="ContingencyIssuingEnabled", IsNullable=false, Form=XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool ContingencyIssuing 
        {
            get 
            { 
                return __ContingencyIssuingEnabled; 
            }
            set
            {
                __ContingencyIssuingEnabled = value;                
            }
        }
        
        [XmlElementAttribute(Type = typeof(CommandItemType), ElementName = "WizardBar", IsNullable = false, Form = XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public CommandItemTypeCollection __WizardBarCollection;

        [XmlIgnore]
        public CommandItemTypeCollection WizardBarCollection
        {
            get
            {
                if (this.__WizardBarCollection == null)
                {
                    this.__WizardBarCollection = new CommandItemTypeCollection();
                }
                return this.__WizardBarCollection;
            }
            set
            {
                this.__WizardBarCollection = value;
            }
        }
        
        private int maxDigitsAfterDecimalPoint = 2;
        public int MaxDigitsAfterDecimalPoint
        {
            get
            {
                return this.maxDigitsAfterDecimalPoint;
            }
            set
            {
                this.maxDigitsAfterDecimalPoint = value;
            }
        }

        private int maxDigitsBeforeDecimalPoint = 12;
        public int MaxDigitsBeforeDecimalPoint
        {
            get
            {
                return this.maxDigitsBeforeDecimalPoint;
            }
            set
            {
                this.maxDigitsBeforeDecimalPoint = value;
            }
        }

        /// <summary>
        /// Real-time calculation of amounts, taxes, duties, and fees
        /// </summary>
        private bool doRealTimeCalculation;
        public bool DoRealTimeCalculation
        {
            get
            {
                return doRealTimeCalculation;
            }
            set
            {
                doRealTimeCalculation = value;
            }
        }
        
        /// <summary>
        /// Enables the wizard style display
        /// </summary>
        private bool useWizardStyle;
        public bool UseWizardStyle
        {
            get
            {
                return useWizardStyle;
            }
            set
            {
                useWizardStyle = value;
            }
        }

        private bool ignoreBlockedCountries;
        private bool useCcAsPaymentTargetIfUsedAsToken;

        private bool useShopAssistantBehaviorForOptionalFields = true;
        public bool UseShopAssistantBehaviorForOptionalFields
        {
            get
            {
                return this.useShopAssistantBehaviorForOptionalFields;
            }
            set
            {
                this.useShopAssistantBehaviorForOptionalFields = value;
            }
        }

        private string usedAppCulture = "de-AT";

        public string UsedAppCulture
        {
            get
            {
                return this.usedAppCulture;
            }
            set
            {
                this.usedAppCulture = value;
            }
        }

        /// <summary>
        /// Indicates whether Reset MSR Button should be displayed in Waybill Module or not
        /// </summary>
        private bool displayResetMSRButton = true;
        public bool DisplayResetMSRButton
	    {
		    get { return this.displayResetMSRButton; }
		    set { this.displayResetMSRButton = value; }
	    }

        /// <summary>
        /// Indicates whether the Add Row button should be displayed or not
        /// </summary>
        private bool displayAddRowButton = true;

        public bool DisplayAddRowButton
        {
            get
            {
                return this.displayAddRowButton;
            }

            set
            {
                this.displayAddRowButton = value;
            }
        }


        /// <summary>
        /// Locale Warenverwaltung aktivieren        
        /// </summary>
        private bool enableLocalGoodsManagement = true;

        /// <summary>
        /// Soll der Druckeinstellungsdialog angezeigt werden?
        /// </summary>
        private bool displayPrintResultDialog = true;

        public bool DisplayPrintResultDialog
        {
            get
            {
                return this.displayPrintResultDialog;
            }

            set
            {
                this.displayPrintResultDialog = value;
            }
        }
        /// <summary>
        /// Soll der VoidLastIssuedCheque-Button angezeigt werden?
        /// </summary>
        private bool displayVoidLastIssuedCheque = true;

        public bool DisplayVoidLastIssuedCheque
        {
            get
            {
                return this.displayVoidLastIssuedCheque;
            }

            set
            {
                this.displayVoidLastIssuedCheque = value;
            }
        }

        /// <summary>
        /// Option auf der Oberfläche um die Sperrung von Zielländern zu ignorieren.
        /// </summary>
        public bool IgnoreBlockedCountries
        {
            get { return this.ignoreBlockedCountries; }
            set { this.ignoreBlockedCountries = value; }
        }
        
		public bool UseCcAsPaymentTargetIfUsedAsToken
        {
            get { return this.useCcAsPaymentTargetIfUsedAsToken; }
            set { this.useCcAsPaymentTargetIfUsedAsToken = value; }
        }

        /// <summary>
        /// Prefill Receipt Details with receipt details history
        /// </summary>
        private bool usePreFillReceiptDetails;
        public bool UsePreFillReceiptDetails
        {
            get
            {
                return this.usePreFillReceiptDetails;
            }
            set
            {
                this.usePreFillReceiptDetails = value;
            }
        }

        /// <summary>
        /// Validation of receipt numbers format, uniqueness and value
        /// </summary>
        private bool enableValidationForUniqueReceiptNumbers;
        public bool EnableValidationForUniqueReceiptNumbers
        {
            get
            {
                return this.enableValidationForUniqueReceiptNumbers;
            }
            set
            {
                this.enableValidationForUniqueReceiptNumbers = value;
            }
        }

        private string currencyFormat = "#,##0.00";
        public string CurrencyFormat
        {
            get
            {
                return this.currencyFormat;
            }
            set
            {
                this.currencyFormat = value;
            }
        }

        private string currencyRoundMethod = "";
        public string CurrencyRoundMethod
        {
            get
            {
                return this.currencyRoundMethod;
            }
            set
            {
                this.currencyRoundMethod = value;
            }
        }

        private string travellerFeeBaseRounding = "";
        public string TravellerFeeBaseRounding
        {
            get
            {
                return this.travellerFeeBaseRounding;
            }
            set
            {
                this.travellerFeeBaseRounding = value;
            }
        }

        /// <summary>
        /// Festlegung ungueltiger TokenTypes
        /// </summary>
        private List<Token> invalidTokensToken = new List<Token>();
        public List<Token> InvalidTokens
        {
            get
            {
                return this.invalidTokensToken;
            }
            set
            {
                this.invalidTokensToken = value;
            }
        }

        private bool thresholdGoodDetailDescriptionMandatorySpecified;

        public bool ThresholdGoodDetailDescriptionMandatorySpecified
        {
            get
            {
                return this.thresholdGoodDetailDescriptionMandatorySpecified;
            }
            set
            {
                this.thresholdGoodDetailDescriptionMandatorySpecified = value;
            }
        }

        private decimal thresholdGoodDetailDescriptionMandatory;
        public decimal ThresholdGoodDetailDescriptionMandatory
        {
            get
            {
                return this.thresholdGoodDetailDescriptionMandatory;
            }
            set
            {
                this.thresholdGoodDetailDescriptionMandatorySpecified = true;
                this.thresholdGoodDetailDescriptionMandatory = value;
            }
        }

        public UIOptions()
        {
            this.___AutoCountrySelection = false;
            this.__TravellerIdentityCheckEnabled = false;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoCountrySelectionSpecified {
            get {
                return this.___AutoCountrySelectionSpecified;
            }
            set {
                this.___AutoCountrySelectionSpecified = value;
            }
        }
        /// <summary>
        /// Methode prüft ob übergebener Token erlaubt ist
        /// </summary>
        /// <param name="type">der TokenType</param>
        /// <returns>true/false</returns>
        public bool TokenTypeAllowed(TalviTia.GripsNow.Input.TokenTypes type)
        {
            foreach (Token t in this.invalidTokensToken)
            {
                if (t.type.Equals(type.ToString(), StringComparison.CurrentCultureIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        public BlockType GetBlock(TalviTia.GripsNow.Interfaces.Data.ILogicalBlock lblock)
        {
            BlockTypeCollection lblock_coll = this.BlockCollection;
            if (!object.Equals(lblock, null))
            {
                foreach (BlockType bt in lblock_coll)
                {
                    if (bt.Type.Equals(lblock.BlockType) && bt.ID.Equals(lblock.BlockID))
                    {
                        return bt;
                    }
                }
            }

            return null;
        }

        public static UIOptions Deserialize(string strXml, System.Type objType)
        {
            XmlSerializer xs = new XmlSerializer(objType);
            return (UIOptions)(xs.Deserialize(new StringReader(strXml)));
        }

        public static UIOptions DeserializeFromFile(string fileName)
        {
            object result;
            System.Type objType = typeof(UIOptions);
            XmlSerializer xs = new XmlSerializer(objType);
            FileInfo fInfo = new FileInfo(fileName);

            try
            {
                using (Stream stream = File.Open(fInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    result = xs.Deserialize(stream);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Unknown error reading XML-File: " + fileName, ex);
            }

            return (UIOptions)result;
        }
    }
}
