/*
 * Imports semicolon-separated goods files into the local goods grid and validates edits to that
 * grid. It also reorders and deletes rows in the port entry and status residence grids, flagging
 * that a restart is needed. It decides when Save is enabled from the login text boxes and keeps
 * the connection type, shop type and quantity base combo boxes in step with EditableConfig. The
 * import relies on shared state in a set order: btnImportGoods_Click rebuilds maxGoodID and
 * HandleConfiguration.VATRates from lGoods before ParseGood reads both to fill blank IDs and check
 * VAT rates.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using TalviTia.GripsNow.ConfigurationHandle;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using System.Windows.Forms;
using TalviTia.GripsNow.localization;

namespace TalviTia.GripsNow.UserInterface
{
    public partial class Configuration : Form
    {
        /// <summary>
        /// Reads the chosen file, turns each non-empty line into a good through ParseGood, and
        /// rejects the whole import if two imported goods share an ID or a case-insensitive
        /// description, or if one clashes with an existing good in lGoods. A parse error or a
        /// duplicate throws before UpdateLocalGoods, so ErrorMsg.Show reports it and no goods are
        /// added. The VAT rates and maxGoodID changed earlier in the method stay changed.
        /// </summary>
        private void btnImportGoods_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog()
                {
                    Filter = "*.csv|*.csv"    // only file with 'csv' extension can be imported
                };
                List<EditableConfig.LocalGood> localGoods = new List<EditableConfig.LocalGood>();
                // When the dialog is cancelled, localGoods stays empty, and UpdateLocalGoods and
                // the binding loop then get nothing to add.
                if (openFileDialog.ShowDialog().Equals(DialogResult.OK))
                {
                    // Rebuilt from the goods already loaded so that blank IDs in the file are
                    // numbered above every existing good. For example, with existing IDs 3 and 7,
                    // the first blank-ID line gets 8 and the next gets 9.
                    maxGoodID = 0;

                    // This single pass finds the highest ID and also registers any VAT rate used
                    // by an existing good that VATRates lacks, so ParseGood accepts those rates.
                    foreach (var localGood in lGoods)
                    {
                        if (localGood.GoodID > maxGoodID)
                        {
                            maxGoodID = localGood.GoodID;
                        }

                        // Update the VAT rates
                        if (!HandleConfiguration.VATRates.Exists(i => i.VatRate == localGood.VATRate))
                            HandleConfiguration.VATRates.Add(new TalviTia.GripsNow.Interfaces.VATRate(localGood.VATRate, 0));
                    }

                    // Each line in the file is a good
                    string strFile = System.IO.File.ReadAllText(openFileDialog.FileName);
                    if (!Equals(strFile, null))
                    {
                        // Removing '\r' lets CRLF and LF files split the same way. Every non-empty
                        // line is parsed as a good, including the first, so the file has no header
                        // row.
                        List<string> goods = strFile.Replace("\r", string.Empty).Split('\n').ToList();
                        foreach (string good in goods)
                        {
                            if (!string.IsNullOrEmpty(good))
                            {
                                // Fields after the fourth are ignored. ParseGood throws when there
                                // are fewer than four.
                                localGoods.Add(ParseGood(good.Split(';')));
                            }
                        }
                    }
                }

                if (localGoods.Count > 0)
                {
                    // First check if duplicate for imported goods
                    foreach (EditableConfig.LocalGood importedGood in localGoods)
                    {
                        // Compares every pair of imported goods, skipping an entry compared with
                        // itself. The first clash throws and ends the import.
                        foreach (EditableConfig.LocalGood importedGoodLoop in localGoods)
                        {
                            if (!importedGood.Equals(importedGoodLoop))
                            {
                                if (importedGood.Description.Equals(importedGoodLoop.Description, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    throw new ApplicationException(Locals.DuplicateDescription);
                                }
                                if (importedGood.GoodID.Equals(importedGoodLoop.GoodID))
                                {
                                    throw new ApplicationException(Locals.DuplicateGoodID);
                                }
                            }
                        }
                    }
                    // Second check if duplicate with old goods
                    foreach (EditableConfig.LocalGood importedGood in localGoods)
                    {
                        // Goods given an ID from a blank field are numbered above maxGoodID, so
                        // only explicit IDs or descriptions can clash here.
                        foreach (EditableConfig.LocalGood oldGood in lGoods)
                        {
                            if (importedGood.Description.Equals(oldGood.Description, StringComparison.CurrentCultureIgnoreCase))
                            {
                                throw new ApplicationException(Locals.DuplicateDescription);
                            }
                            if (importedGood.GoodID.Equals(oldGood.GoodID))
                            {
                                throw new ApplicationException(Locals.DuplicateGoodID);
                            }
                        }
                    }
                }

                // Update the list of local goods with the list of imported goods
                UpdateLocalGoods(localGoods);                             

                // Each good is appended to the BindingSource behind the grid, which this cast
                // requires to be a BindingSource.
                foreach (EditableConfig.LocalGood lg in localGoods)
                {
                    // Update the binding
                    ((BindingSource)localGoodsGV.DataSource).Add(lg);
                    localGoodsGV.ResetBindings();
                }
            }
            catch (Exception ex)
            {
                ErrorMsg.Show(ex);
            }
        }     
        
        /// <summary>
        /// Builds one good from the fields ID;Description;VATRate;IsLuxury. For example,
        /// "12;Bread;14;true" gives ID 12, Bread, VAT 14 (if 14 is a configured rate) and luxury
        /// true. ";Milk;;" with exactly one configured rate gives ID maxGoodID+1, that rate and
        /// luxury false.
        /// </summary>
        private EditableConfig.LocalGood ParseGood(string[] items)
        {
            // [GoodID] Int64(64bits),[Description],[VATRate]-decimal,[IsLuxury] bit
            // split by ';'

            if (items.Length < 4)
            {
                throw new ApplicationException(Locals.ImportError);
            }
            EditableConfig.LocalGood localGood = new EditableConfig.LocalGood();

            try
            {
                if (string.IsNullOrEmpty(items[0]))
                {
                    // A blank ID takes the next number; the pre-increment also advances maxGoodID
                    // for the following lines.
                    localGood.GoodID = ++maxGoodID;
                }
                else
                {
                    // Non-numeric or out-of-range text throws, and the catch reports it as an
                    // import error.
                    localGood.GoodID = Convert.ToInt64(items[0]);
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Locals.ImportError);
            }

            // An explicit ID larger than the running maximum raises it, so later blank IDs
            // continue after it. For example, with max 7, a line "20;..." followed by ";..." gives
            // the second good ID 21.
            if (localGood.GoodID > maxGoodID)
            {
                maxGoodID = localGood.GoodID;
            }

            if (string.IsNullOrEmpty(items[1]))
            {
                throw new ApplicationException(Locals.ImportError);
            }
            else
            {
                localGood.Description = items[1];
            }
            if (!string.IsNullOrEmpty(items[2]))
            {
                decimal vatRate = 0;
                try
                {
                    // Convert.ToDecimal uses the current culture, so the expected decimal
                    // separator follows the machine's locale.
                    vatRate = Convert.ToDecimal(items[2]);
                }
                catch (Exception)
                {
                    throw new ApplicationException(Locals.ImportError);
                }
                // The rate must equal a configured VAT rate by decimal value, so 14 and 14.0 both
                // match a rate of 14.
                if (!HandleConfiguration.VATRates.Exists(item => item.VatRate.Equals(vatRate)))
                {
                    throw new ApplicationException(Locals.ImportVATRateError);
                }
                else
                {
                    localGood.VATRate = vatRate;
                }
            }
            else
            {
                // A blank VAT field is accepted only when no choice is needed. More than one
                // configured rate is an error, exactly one is used, and with none the good keeps
                // its default VATRate.
                if (HandleConfiguration.VATRates.Count > 1)
                {
                    throw new ApplicationException(Locals.ImportError);
                }
                else if (HandleConfiguration.VATRates.Count > 0)
                {
                    localGood.VATRate = HandleConfiguration.VATRates[0].VatRate;
                }
            }
            localGood.IsLuxury = false;
            if (!string.IsNullOrEmpty(items[3]))
            {
                try
                {
                    // Only "true" or "false" are accepted; other text such as "1" or "yes" throws
                    // and becomes an import error.
                    localGood.IsLuxury = Convert.ToBoolean(items[3].ToLower());
                }
                catch (Exception)
                {
                    throw new ApplicationException(Locals.ImportError);
                }
            }
            return localGood;
        }   

        private void chkDetailDescriptionVisible_CheckedChanged(object sender, EventArgs e)
        {
            // The restart warning follows whatever RestartPropertiesChanged reports, rather than
            // being forced on.
            lRestartWarning.Visible = RestartPropertiesChanged();
        }

        private void binding_CurrentChanged(object sender, EventArgs e)
        {
            // Each change of the current binding item writes the whole lGoods list to the
            // configuration for the current shop ID.
            EditableConfig.setGoodsForShopID(HandleConfiguration.ShopData.ShopID, lGoods.ToArray());
        }

        /// <summary>
        /// Validates the good ID cell (column 0) and the description cell (column 1). The text "0"
        /// and a value already present in another row are rejected. Cancelling keeps the user in
        /// the cell and sets IsGoodsGridCorrect to false. Header cells (negative row index) are
        /// ignored.
        /// </summary>
        private void LocalGoodsGvCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            if (e.ColumnIndex == 0)
            {
                if (!Equals(e.FormattedValue, null) && e.FormattedValue.ToString().Equals("0"))
                {
                    // CausesValidation is switched off after a rejection and switched back on only
                    // when a later validation in this handler passes.
                    localGoodsGV.CausesValidation = false;
                    e.Cancel = true;
                    System.Windows.Forms.MessageBox.Show(UILocals.MsgGoodIDShouldNotBeZero, "",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    IsGoodsGridCorrect = false;
                    return;
                }
                else if (!GoodsColumnContentUnique(e.RowIndex, e.ColumnIndex, e.FormattedValue.ToString()))
                {
                    string strDupFieldNameErrMsg;
                    string strDuplicateCaption = string.Empty;
                    // DuplicateGoodID fills the warning text and caption shown just below, based
                    // on the grid's current row.
                    DuplicateGoodID(localGoodsGV.CurrentCell.RowIndex, out strDupFieldNameErrMsg, out strDuplicateCaption);
                    e.Cancel = true;
                    System.Windows.Forms.MessageBox.Show(strDupFieldNameErrMsg, strDuplicateCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    IsGoodsGridCorrect = false;
                    return;
                }
            }
            else if (e.ColumnIndex == 1)
            {
                if (!Equals(e.FormattedValue, null) && e.FormattedValue.ToString().Equals("0"))
                {
                    localGoodsGV.CausesValidation = false;
                    e.Cancel = true;
                    System.Windows.Forms.MessageBox.Show(UILocals.MsgGoodIDShouldNotBeZero, "",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    IsGoodsGridCorrect = false;
                    return;
                }
                else if (!GoodsColumnContentUnique(e.RowIndex, e.ColumnIndex, e.FormattedValue.ToString()))
                {
                    string strDupFieldNameErrMsg;
                    string strDuplicateCaption = string.Empty;
                    DuplicateGoodDescription(localGoodsGV.CurrentCell.RowIndex, out strDupFieldNameErrMsg, out strDuplicateCaption);
                    // Resetting the form's DialogResult to None keeps a modal form from closing on
                    // this rejected edit.
                    DialogResult = DialogResult.None;
                    localGoodsGV.CausesValidation = false;
                    e.Cancel = true;
                    System.Windows.Forms.MessageBox.Show(strDupFieldNameErrMsg, strDuplicateCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    IsGoodsGridCorrect = false;
                    return;
                }
            }

            // Reached for a valid value in either column and for every other column.
            IsGoodsGridCorrect = true;
            localGoodsGV.CausesValidation = true;
        }
        /// <summary>
        /// Check if the change value for a cell is unique
        /// </summary>
        /// <param name="changedRow">the index of changed row</param>
        /// <param name="changedColumn">the index of changed column</param>
        /// <param name="changedValue">the changed value that goes to commit</param>
        private bool GoodsColumnContentUnique(int changedRow, int changedColumn, string changedValue)
        {
            // Compares the new text with the string form of the same column in every other row.
            // The comparison is case-sensitive, so "Bread" and "bread" pass here although the CSV
            // import treats them as duplicates. Rows whose cell is null, such as the empty new
            // row, are skipped.
            for (int i = 0; i < localGoodsGV.Rows.Count; i++)
            {
                DataGridViewRow dr = localGoodsGV.Rows[i];
                if (i != changedRow)
                {
                    object obj = dr.Cells[changedColumn].Value;
                    if (obj != null && obj.ToString().Equals(changedValue))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Makes the username and password boxes and their group box editable again.
        /// </summary>
        internal void EnableUserCredentialInput()
        {
            this.tbPassword.Enabled = true;
            this.tbPassword.ReadOnly = false;
            this.tbUsername.Enabled = true;
            this.tbUsername.ReadOnly = false;
            this.groupBox5.Enabled = true;
        }

        /// <summary>
        /// Clears the shop and desk IDs and puts "none" into both credentials.
        /// EnableSaveBottonOnSwitchShopLogin treats "none" as missing, so Save stays disabled until
        /// real credentials are typed.
        /// </summary>
        private void btnSwitch_Click(object sender, EventArgs e)
        {
            this.EnableUserCredentialInput();
            this.tbDeskID.Text = string.Empty;
            this.tbShopID.Text = string.Empty;
            this.tbUsername.Text = "none";
            this.tbPassword.Text = "none";
            EnableSaveBottonOnSwitchShopLogin();
        }

        private void btnPortUp_Click(object sender, EventArgs e)
        {
            MoveGridItemUp(dgvPortEntry);
        }

        /// <summary>
        /// Moves the row of the first selected cell up one place and reselects the same column in
        /// it. The restart flag and warning are set before the move, so they are set even when the
        /// row is already at the top or the move fails. Any exception, for example when no cell is
        /// selected, is swallowed.
        /// </summary>
        private void MoveGridItemUp(DataGridView grid)
        {
            EditableConfig.innerConfig.Restart = true;
            lRestartWarning.Visible = true;
            try
            {
                int selectedRow = grid.SelectedCells[0].OwningRow.Index;

                //if the grid row is already in the top then nothing 
                //in top. Dont move up.
                if (selectedRow == 0)
                    return;

                int selectedColumn = grid.SelectedCells[0].OwningColumn.Index;
                DataGridViewRowCollection gridRows = grid.Rows;

                DataGridViewRow selectedRowValue = gridRows[selectedRow];
                // Removing and reinserting the row also fires the grid's RowsRemoved and RowsAdded
                // handlers, which set the restart flag as well.
                gridRows.Remove(selectedRowValue);
                gridRows.Insert(selectedRow - 1, selectedRowValue);

                grid.ClearSelection();
                grid.Rows[selectedRow - 1].Cells[selectedColumn].Selected = true;
            }
            catch
            { }
        }

        private void btnPortDown_Click(object sender, EventArgs e)
        {
            MoveGridItemDown(dgvPortEntry);
        }

        private void MoveGridItemDown(DataGridView grid)
        {
            EditableConfig.innerConfig.Restart = true;
            lRestartWarning.Visible = true;
            try
            {
                // The count includes the empty new row at the bottom. With 3 data rows the count
                // is 4, so the last data row has index 2 = 4 - 2 and is not moved.
                int rows = grid.Rows.Count;
                int selectedRow = grid.SelectedCells[0].OwningRow.Index;

                //if the grid row is already in the bottom then nothing 
                //in bottom. Dont move down.
                //rows - 2 accounts for the empty (add) new row in grid.
                if (selectedRow == rows - 2)
                    return;
                int selectedColumn = grid.SelectedCells[0].OwningColumn.Index;

                DataGridViewRowCollection gridRows = grid.Rows;

                DataGridViewRow selectedRowValue = gridRows[selectedRow];
                gridRows.Remove(selectedRowValue);
                // After the removal, inserting at the old index plus one puts the row exactly one
                // place lower.
                gridRows.Insert(selectedRow + 1, selectedRowValue);

                grid.ClearSelection();
                grid.Rows[selectedRow + 1].Cells[selectedColumn].Selected = true;
            }
            catch
            { }
        }

        /// <summary>
        /// Deletes the row of the first selected cell and flags a restart. Failures, such as no
        /// selection or selecting the uncommitted new row, which the grid refuses to delete, are
        /// swallowed.
        /// </summary>
        private void DeleteGridItem(DataGridView grid)
        {
            EditableConfig.innerConfig.Restart = true;
            lRestartWarning.Visible = true;
            try
            {
                int selectedRow = grid.SelectedCells[0].OwningRow.Index;

                DataGridViewRowCollection gridRows = grid.Rows;
                gridRows.RemoveAt(selectedRow);
            }
            catch
            { }
        }

        private void btnPortDelete_Click(object sender, EventArgs e)
        {
            DeleteGridItem(dgvPortEntry);
        }

        private void btnStatusUp_Click(object sender, EventArgs e)
        {
            MoveGridItemUp(dgvStatusResidence);
        }

        private void btnStatusDown_Click(object sender, EventArgs e)
        {
            MoveGridItemDown(dgvStatusResidence);
        }
        private void btnStatusDelete_Click(object sender, EventArgs e)
        {
            DeleteGridItem(dgvStatusResidence);
        }
        private void dgvStatusResidence_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Any edit, addition or removal in the status residence or port entry grids flags a
            // restart and shows the warning.
            EditableConfig.innerConfig.Restart = true;
            lRestartWarning.Visible = true;
        }

        private void dgvStatusResidence_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            EditableConfig.innerConfig.Restart = true;
            lRestartWarning.Visible = true;
        }

        private void dgvStatusResidence_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            EditableConfig.innerConfig.Restart = true;
            lRestartWarning.Visible = true;
        }

        private void dgvPortEntry_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            EditableConfig.innerConfig.Restart = true;
            lRestartWarning.Visible = true;
        }

        private void dgvPortEntry_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            EditableConfig.innerConfig.Restart = true;
            lRestartWarning.Visible = true;
        }

        private void dgvPortEntry_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            EditableConfig.innerConfig.Restart = true;
            lRestartWarning.Visible = true;
        }

        private void tableLayoutPanel13_Paint(object sender, PaintEventArgs e)
        {

        }

        private void tbPassword_KeyUp(object sender, KeyEventArgs e)
        {
            EnableSaveBottonOnSwitchShopLogin();
        }
        /// <summary>
        /// Save is enabled only when both trimmed fields are non-empty and neither equals "none" in
        /// any letter case. For example, "admin" with an empty password is disabled, "None" with
        /// "x" is disabled, and "admin" with "x" is enabled.
        /// </summary>
        private void EnableSaveBottonOnSwitchShopLogin()
        {

            if ((tbUsername.Text.Trim().Length == 0 && tbPassword.Text.Trim().Length == 0)
                || tbUsername.Text.Trim().ToLower().Equals("none") || tbPassword.Text.Trim().ToLower().Equals("none")
                || (tbUsername.Text.Trim().Length == 0 && tbPassword.Text.Trim().Length >= 1)
                || (tbUsername.Text.Trim().Length >= 1 && tbPassword.Text.Trim().Length == 0)
                )
            {
                this.btnSave.Enabled = false;
            }
            else
            {
                this.btnSave.Enabled = true;
            }
        }
        private void tbUsername_KeyUp(object sender, KeyEventArgs e)
        {
            EnableSaveBottonOnSwitchShopLogin();
        }
        /// <summary>
        /// Removes goods rows whose ID cell text is "0" or whose description cell is not a
        /// non-empty string. Matching rows are selected and then removed through SelectedRows. The
        /// selection is cleared first so that only matching rows are removed.
        /// </summary>
        private void RemoveRowWithZeroGoodIDOrEmptyGoodsDescription()
        {
            if (!Equals(localGoodsGV, null) &&
                !Equals(localGoodsGV.Rows, null) &&
                localGoodsGV.Rows.Count > 0)
            {
                localGoodsGV.ClearSelection();
                for (int i = 0; i < localGoodsGV.Rows.Count; i++)
                {
                    if (localGoodsGV.Rows[i].Cells[0].Value.ToString().Equals("0")
                        || string.IsNullOrEmpty(localGoodsGV.Rows[i].Cells[1].Value as string))
                    {
                        localGoodsGV.Rows[i].Selected = true;
                    }
                }

                foreach (DataGridViewRow row in localGoodsGV.SelectedRows)
                {
                    localGoodsGV.Rows.Remove(row);
                }
            }
        }

        private void Configuration_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Incomplete goods rows are pruned every time the form closes.
            RemoveRowWithZeroGoodIDOrEmptyGoodsDescription();
        }

        /// <summary>
        /// Applies the configured connection type to the combo box. On the first call only, it also
        /// records the socket flags, connection type, contingency prefix, brand ID and store ID in
        /// dctConnTypeRevertBackOnClickCancel. While that dictionary has entries, later calls leave
        /// it unchanged.
        /// </summary>
        public void SelectConnectionType()
        {
            //Check Configuration
            SetComboBoxConnectionType(EditableConfig.DefaultConnectionType);

            if (dctConnTypeRevertBackOnClickCancel.Count == 0)
            {
                string strConnType = string.Empty;
                if (string.IsNullOrEmpty(EditableConfig.DefaultConnectionType.ToString()))
                {
                    strConnType = "TCP SSL";
                }
                else if (!string.IsNullOrEmpty(EditableConfig.DefaultConnectionType.ToString()) &&
                    !EditableConfig.DefaultConnectionType.ToString().Equals("TCP SSL") &&
                    !EditableConfig.DefaultConnectionType.ToString().Equals("HTTPS"))
                {
                    strConnType = "TCP SSL";
                    cbHttpTcpType.SelectedItem = strConnType;
                }
                else
                {
                    strConnType = EditableConfig.DefaultConnectionType.ToString();
                }

                // BrandID and StoreID are read through .Value, so both must already have a value
                // when this snapshot is taken.
                dctConnTypeRevertBackOnClickCancel =
                    new Dictionary<string, string>
                    {
                        { "sendToHttpServer", SocketSettings.SendToHttpServer.ToString() },
                        { "useSSL", SocketSettings.GetSSL.ToString() },
                        { "useHttps", SocketSettings.useHttps.ToString() },
                        { "ConnectionType", strConnType },
                        { "ContingencyPrefx", EditableConfig.ContingencyIssuingPrefix },
                        { "BrandID", EditableConfig.BrandID.Value.ToString() },
                        { "StoreID", EditableConfig.StoreID.Value.ToString() }
                    };
            }
        }

        private void cbConnectionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selection in the combo box goes through the same path as the value loaded from
            // configuration.
            SetComboBoxConnectionType(cbHttpTcpType.SelectedItem.ToString());
        }

        /// <summary>
        /// A null type falls back to "TCP SSL". Setting SelectedItem can raise
        /// cbConnectionType_SelectedIndexChanged, which calls back into this method with the
        /// selected text.
        /// </summary>
        private void SetComboBoxConnectionType(string strConType)
        {
            if (Equals(strConType, null))
            {
                strConType = "TCP SSL";
            }

            
            cbHttpTcpType.SelectedItem = strConType;
            
            SetDefaultConnectionType(strConType);
        }

        /// <summary>
        /// Configuration of default connection types
        /// Current connection types include TCP SSL and HTTPS
        /// </summary>
        /// <param name="strConType"></param>
        /// <returns>boolean result</returns>
        private bool SetDefaultConnectionType(string strConType)
        {
            EditableConfig.DefaultConnectionType = strConType;

            bool isValidConType = false;
            switch (strConType)
            {
                case ("TCP SSL"):
                    SetHttpSection(false);
                    isValidConType = true;
                    break;
                case ("HTTPS"):
                    SetHttpSection(true);
                    isValidConType = true;
                    break;
                default:
                    // Update to default on invalid type
                    if (!string.IsNullOrEmpty(strConType))  { PromptInvalidConnectionType(strConType); }
                    EditableConfig.DefaultConnectionType = "TCP SSL";
                    SetHttpSection(false);
                    // The splash is opened after PromptInvalidConnectionType has closed any
                    // earlier one and the user has dismissed the warning.
                    Splasher.Show(typeof(LoadingForm), _posUI);
                    Splasher.Status = Locals.LoadingConnection;
                    isValidConType = true;
                    break;
            }
            return isValidConType;
        }

        public static void PromptInvalidConnectionType(string strConType)
        {
            // Puts the rejected type name into the localized error text and closes any splash
            // before showing the warning.
            string strMessage = string.Format(UILocals.ConnectionError, strConType);
            Splasher.Close();
            System.Windows.Forms.MessageBox.Show(strMessage, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void SetHttpSection(bool b)
        {
            // A single flag drives both socket settings, so HTTP sending and HTTPS are always
            // switched on or off together.
            SocketSettings.SendToHttpServer = b;
            SocketSettings.useHttps = b;
        }

        public void ShowKrShopType(bool isKR)
        {
            // The KR shop controls are shown only for KR, but the configured receipt number
            // setting is applied to the combo box and configuration either way.
            lblKrShop.Visible = isKR;
            cbKrShop.Visible = isKR;
            SetComboBoxShopType(EditableConfig.ReceiptNumberConfiguration);
        }

        private void SetComboBoxShopType(string strShopType)
        {
            // A missing setting falls back to the None value and is written back to the
            // configuration.
            if (Equals(strShopType, null))
            {
                strShopType = None;
            }

            cbKrShop.SelectedItem = strShopType;

            SetDefaultShopType(strShopType);
        }

        private void SetDefaultShopType(string strShopType)
        {
            EditableConfig.ReceiptNumberConfiguration = strShopType;
        }
        public void SelectQuantityBase()
        {
            //Check Configuration
            SetComboBoxQuantityBase(EditableConfig.QuantityBaseType);
        }

        /// <summary>
        /// A missing quantity base falls back to "Line". The chosen text is written straight back
        /// to EditableConfig.QuantityBaseType.
        /// </summary>
        private void SetComboBoxQuantityBase(string qtyBase)
        {
            if (Equals(qtyBase, null))
            {
                qtyBase = "Line";
            }


            cbQuantityBaseCalculation.SelectedItem = qtyBase;
            EditableConfig.QuantityBaseType = qtyBase;
        }

        private void cbQuantityBaseCalculation_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetComboBoxQuantityBase(cbQuantityBaseCalculation.SelectedItem.ToString());
        }

        private void tbShopProperty_StoreID_Leave(object sender, EventArgs e)
        {
            string strStoreID = tbShopProperty_StoreID.Text;
            try
            {
                int iStoreID = 0;
                // Text that is not a valid int is cleared when the box loses focus. For example,
                // "12a" is cleared, while "-5" is kept because int.TryParse accepts a sign.
                if (!int.TryParse(strStoreID, out iStoreID)) { tbShopProperty_StoreID.Text = ""; }

            }
            catch (Exception ex)
            {
                tbShopProperty_StoreID.Text = "";
                ex.ToString();
            }
        }

        private void cbKrShop_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetComboBoxShopType(cbKrShop.SelectedItem.ToString());
        }

        /// <summary>
        /// When disposing, frees the components container along with the base form's resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
