/*
 * A WinForms user control that shows an invoice number in three text boxes: prefix, number and
 * suffix. By default only the middle box is editable. The Text setter splits a delimited string
 * into the three boxes, SetValue fills them directly, and the Text getter joins them again with
 * the current delimiter. On Validating, EntryValid checks the number box, raises InvalidNumber or
 * InvalidCharacters with a message and cancels the focus change when the entry fails. Parsing,
 * SetValue and SetEnabled all overwrite the shared delimiter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;



namespace TalviTia.GripsNow.UserInterface.Controls
{
	/// <summary>
	/// Edit control for an invoice number made of prefix, number and suffix.
	/// </summary>
	public class InvoiceNumberEdit : System.Windows.Forms.UserControl
	{
		#region Events

		#region InvalidCharacters

		public delegate void InvalidCharactersEventHandler(object sender, string msg);
		/// <summary>
		/// Starting with an empty handler lets EntryValid invoke the delegate without a null check
		/// when nobody has subscribed.
		/// </summary>
		private InvalidCharactersEventHandler InvalidCharactersEvent = new InvalidCharactersEventHandler((a,b) => { });

		public event InvalidCharactersEventHandler InvalidCharacters
		{
			add { lock (this) { this.InvalidCharactersEvent += value; } }
			remove { lock (this) { this.InvalidCharactersEvent -= value; } }
		}
		#endregion

		#region InvalidNumber

		public delegate void InvalidNumberEventHandler(object sender, string msg);
		private InvalidNumberEventHandler InvalidNumberEvent = new InvalidNumberEventHandler((a, b) => { });

		public event InvalidNumberEventHandler InvalidNumber
		{
			add { lock (this) { this.InvalidNumberEvent += value; } }
			remove { lock (this) { this.InvalidNumberEvent -= value; } }
		}

		#endregion

		#endregion

		#region Data

		/// <summary>
		/// -1 means no number is loaded. ParseInvoiceString and SetValue update it, and SetValue
		/// clears the control while it is still -1.
		/// </summary>
		private int _previousNumber = -1;
		// max number of digits for the given InvoiceType
		private int _maxLength = 16;
		// the valueseparator in the InvoiceReference
		private string _delimiter = "-";
		private bool _acceptNumericOnly;
		private bool _mandatory;
		private string _defaultReturnValue = string.Empty;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox tbPrefix;
		private System.Windows.Forms.TextBox tbNumber;
		private System.Windows.Forms.TextBox tbSuffix;

        #endregion Data

		public InvoiceNumberEdit()
		{
			// This call is required by the WinForms Designer.
			InitializeComponent();
			tbPrefix.ReadOnly = true;

			tbNumber.ReadOnly = false;
			tbSuffix.ReadOnly = true;
		}


		public bool AcceptNumericOnly
		{
			get { return _acceptNumericOnly; }
			set { _acceptNumericOnly = value; }
		}

		public string Prefix
		{
			get { return tbPrefix.Text; }
			set { tbPrefix.Text = value; }
		}

		public string Suffix
		{
			get { return tbSuffix.Text; }
			set { tbSuffix.Text = value; }
		}

		/// <summary>
		/// Returns -1 for an empty box. Any other text goes through Convert.ToInt32, which throws
		/// when the text is not an integer.
		/// </summary>
		public int Number
		{
			get
			{
				if (string.IsNullOrEmpty(tbNumber.Text))
					return -1;

				return Convert.ToInt32(tbNumber.Text);
			}
		}

		public bool Mandatory
		{
			get { return _mandatory; }
			set { _mandatory = value; }
		}

		public int MaxLength
		{
			get { return _maxLength; }
			set { _maxLength = value; }
		}

		public override string Text
		{
			// Yields an empty string whenever the number box is empty, even if prefix or suffix
			// hold text. For example, "A", "42", "B" with "-" give "A-42-B".
			get
			{
				// return the full InvoiceNumber
				if (tbNumber.Text.Length > 0)
				{
					return tbPrefix.Text + _delimiter + tbNumber.Text + _delimiter + tbSuffix.Text;
				}
				return "";
			}
			set
			{
				_defaultReturnValue = string.Empty;

				if (string.IsNullOrEmpty(value))
				{
					Clear();
					return;
				}

				ParseInvoiceString(value);
			}
		}

		/// <summary>
		/// Delimiters are tried in the order '.', '-', '/', and the split must give exactly three
		/// parts. "R.42.X" gives R, 42, X with delimiter ".". "A.1-2" splits on '.' into two parts
		/// and throws. The delimiter is stored before the part count is checked, and a non-integer
		/// middle part throws only after the boxes have been filled.
		/// </summary>
		private void ParseInvoiceString(string value)
		{
			try
			{
				string[] inputRef = null;
				if (value.Contains("."))
				{
					inputRef = value.Split('.');
					_delimiter = ".";
				}
				else if (value.Contains("-"))
				{
					inputRef = value.Split('-');
					_delimiter = "-";
				}
				else if (value.Contains("/"))
				{
					inputRef = value.Split('/');
					_delimiter = "/";
				}
				if (inputRef == null || inputRef.Length != 3)
				{
					throw new System.ApplicationException("Cannot split the invoicenumber!");
				}
				
				tbPrefix.Text = inputRef[0];
				tbNumber.Text = inputRef[1];
				tbSuffix.Text = inputRef[2];
				_previousNumber = Convert.ToInt32(inputRef[1]);
				tbNumber.AutoCompleteCustomSource.Clear();
				// The autocomplete list holds only the most recently loaded number, so Append mode
				// can offer it back while typing.
				tbNumber.AutoCompleteCustomSource.Add(inputRef[1]);
			}
			catch (Exception ex)
			{
				ex.ToString();
				throw;
			}
		}

		public override Color BackColor
		{
			set
			{
				tbPrefix.BackColor = value;
				tbNumber.BackColor = value;
				tbSuffix.BackColor = value;
			}
			get { return tbNumber.BackColor; }
		}

		public override Color ForeColor
		{
			set
			{
				tbPrefix.ForeColor = value;
				tbNumber.ForeColor = value;
				tbSuffix.ForeColor = value;
			}
			get { return tbNumber.ForeColor; }
		}

		public override Font Font
		{
			set
			{
				base.Font = value;
				tbPrefix.Font = value;
				tbNumber.Font = value;
				tbSuffix.Font = value;
			}
			get { return base.Font; }
		}

		public string Delimiter
		{
			get { return _delimiter; }
			set { _delimiter = value; }
		}

		private void InvoiceNumber_Resize(object sender, EventArgs e)
		{
			// Prefix and suffix each get three tenths of the width, using integer division. A
			// width of 100 gives 100/10*3 = 30 each, and the docked number box fills the remaining
			// 40.
			if (Width > 3)
			{
				int controlWidth = Width / 10 * 3;
				tbPrefix.Width = controlWidth;
				tbSuffix.Width = controlWidth;
			}
		}

		#region Public Methods

        /// <summary>
        /// _previousNumber changes only when number is a boxed Int32. For any other type, the
        /// previous value decides whether the control is cleared.
        /// </summary>
        public void SetValue(string prefix, object number, string suffix, string delimiter)
        {
			if (number.GetType().Equals(typeof(Int32)))
			{
				_previousNumber = Convert.ToInt32(number);
			}

			if(_previousNumber == -1)
			{
				Clear();
				return;
			}

            tbPrefix.Text = prefix;
			tbNumber.Text = number.ToString();
            tbSuffix.Text = suffix;
            _delimiter = delimiter;
			tbNumber.AutoCompleteCustomSource.Clear();
			tbNumber.AutoCompleteCustomSource.Add(number.ToString());

			// The number box may hold what is left of _maxLength after the prefix and suffix. For
			// example, 16 - 3 - 2 = 11 characters. A result of zero or less puts "[error]" in the
			// box instead.
			int length = _maxLength - tbPrefix.Text.Length - tbSuffix.Text.Length;
			if (length > 0)
			{
				tbNumber.MaxLength = length;
			}
			else
			{
				tbNumber.Text = "[error]";
			}
        }

		public void Clear()
		{
			// remove all text
			tbPrefix.Text = "";
			tbNumber.Text = "";
			tbSuffix.Text = "";
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Besides toggling editing of the number box, this resets the delimiter to "-".
		/// </summary>
		public void SetEnabled(bool enabled)
		{
			tbPrefix.ReadOnly = true;
			tbNumber.ReadOnly = !enabled;
			tbSuffix.ReadOnly = true;
			_delimiter = "-";
		}

		private bool IsNumeric(object numberString)
		{
			System.Text.RegularExpressions.Regex regexNumber;
            // Matches one or more ASCII digits only, with no sign, spaces or separators.
            regexNumber = new System.Text.RegularExpressions.Regex("^[0-9]{1}[0-9]*$");
			return regexNumber.IsMatch(numberString.ToString());
		}

		private void InvoiceNumberEdit_Validating(object sender, CancelEventArgs e)
		{
			e.Cancel = !EntryValid();
		}

		/// <summary>
		/// Checks run in this order: emptiness against Mandatory, digits only when
		/// AcceptNumericOnly is set, then combined length against _maxLength. The first failure
		/// raises its event and returns false.
		/// </summary>
		public bool EntryValid()
		{
			// Trimming writes back into the box, so surrounding spaces are removed from what the
			// user sees.
			tbNumber.Text = tbNumber.Text.Trim();

			if (tbNumber.Text.Length == 0)
			{
				if (_mandatory)
				{
					InvalidNumberEvent(this, UILocals.MsgInvoiceNumberInvalid);
					return false;
				}
				return true;
			}

			if (_acceptNumericOnly && !IsNumeric(tbNumber.Text))
			{
				InvalidCharactersEvent(this, UILocals.MsgInvoiceNumberIllegalCharacters);
				return false;
			}

			// combined invoice number length
			if (tbPrefix.Text.Length + tbNumber.Text.Length + tbSuffix.Text.Length > _maxLength)
			{
				// The message is formatted with the number box's MaxLength, not with _maxLength.
				InvalidNumberEvent(this,
					string.Format(UILocals.MsgInvoiceNumberToLong, tbNumber.MaxLength));
				return false;
			}

			return true;
		}

		#endregion Private Methods

		private void tbNumber_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Return is turned into Tab so focus moves on, which makes the control run its
			// Validating check.
			if (e.KeyCode == Keys.Return)
			{
				// forward 'enter' wich is used as (defaut) OK button
				SendKeys.Send("{TAB}");
			}
		}

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.tbPrefix = new System.Windows.Forms.TextBox();
			this.tbNumber = new System.Windows.Forms.TextBox();
			this.tbSuffix = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// tbPrefix
			// 
			this.tbPrefix.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbPrefix.Location = new System.Drawing.Point(0, 0);
			this.tbPrefix.Name = "tbPrefix";
			this.tbPrefix.Size = new System.Drawing.Size(30, 20);
			this.tbPrefix.TabIndex = 0;
			this.tbPrefix.TabStop = false;
			this.tbPrefix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// tbNumber
			// 
			this.tbNumber.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
			this.tbNumber.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			this.tbNumber.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbNumber.Location = new System.Drawing.Point(30, 0);
			this.tbNumber.MaxLength = 16;
			this.tbNumber.Name = "tbNumber";
			this.tbNumber.Size = new System.Drawing.Size(40, 20);
			this.tbNumber.TabIndex = 1;
			this.tbNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.tbNumber.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tbNumber_PreviewKeyDown);
			// 
			// tbSuffix
			// 
			this.tbSuffix.Dock = System.Windows.Forms.DockStyle.Right;
			this.tbSuffix.Location = new System.Drawing.Point(70, 0);
			this.tbSuffix.Name = "tbSuffix";
			this.tbSuffix.Size = new System.Drawing.Size(30, 20);
			this.tbSuffix.TabIndex = 2;
			this.tbSuffix.TabStop = false;
			// 
			// InvoiceNumberEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tbNumber);
			this.Controls.Add(this.tbSuffix);
			this.Controls.Add(this.tbPrefix);
			this.Name = "InvoiceNumberEdit";
			this.Size = new System.Drawing.Size(100, 21);
			this.Validating += new System.ComponentModel.CancelEventHandler(this.InvoiceNumberEdit_Validating);
			this.Resize += new System.EventHandler(this.InvoiceNumber_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
