/*
 * Prints one PDF file silently through an embedded PDF ActiveX control and ends the process from
 * the form's constructor. The constructor checks the path and unlocks the control. PrintDoc then
 * opens, prints and closes the file in that order. Each stage stores its ExitCode in _exitCode
 * before rethrowing, so the catch exits with the failed stage's code.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FoxitReaderSDKLib;
using AxFoxitReaderSDKLib;

namespace Foxit32
{
public class FoxitActiveX : Form
{
    private AxFoxitReaderSDK axFoxitReaderSDK1;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FoxitActiveX));
        this.axFoxitReaderSDK1 = new AxFoxitReaderSDKLib.AxFoxitReaderSDK();
        ((System.ComponentModel.ISupportInitialize)(this.axFoxitReaderSDK1)).BeginInit();
        this.SuspendLayout();
        //
        // axFoxitReaderSDK1
        //
        this.axFoxitReaderSDK1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.axFoxitReaderSDK1.Enabled = true;
        this.axFoxitReaderSDK1.Location = new System.Drawing.Point(0, 0);
        this.axFoxitReaderSDK1.Name = "axFoxitReaderSDK1";
        this.axFoxitReaderSDK1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axFoxitReaderSDK1.OcxState")));
        this.axFoxitReaderSDK1.Size = new System.Drawing.Size(553, 367);
        this.axFoxitReaderSDK1.TabIndex = 0;
        //
        // Form1
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(553, 367);
        this.Controls.Add(this.axFoxitReaderSDK1);
        this.Name = "Form1";
        this.Text = "Form1";
        ((System.ComponentModel.ISupportInitialize)(this.axFoxitReaderSDK1)).EndInit();
        this.ResumeLayout(false);

    }


    private System.ComponentModel.IContainer components = null;
    private readonly string _fileName;
    private readonly string _printerName;
    /// <summary>
    /// Stays 0 unless a PrintDoc stage fails; the catch then maps 0 to -1, the InitializationFailed
    /// value.
    /// </summary>
    private int _exitCode = 0;

    public FoxitActiveX(string fileName, string printerName)
    {
        try
        {
            InitializeComponent();

            _fileName = fileName;

            // Both checks end the process at once, before the control is unlocked.
            if (string.IsNullOrEmpty(_fileName))
                Environment.Exit((int)ExitCode.FileNameEmpty);
            if (!File.Exists(_fileName))
                Environment.Exit((int)ExitCode.FileNotFound);

            _printerName = printerName;
   
            UnlockActiveX();
            PrintDoc();
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.ToString());
            
            if (_exitCode == 0)
                Environment.Exit(-1);
            else
                Environment.Exit(_exitCode);
        }
        finally
        {
            // On success the process ends here with 0, so Application.Run never receives a form.
            Environment.Exit(0);
        }
    }

    private void UnlockActiveX()
    {
		axFoxitReaderSDK1.UnLockActiveX("YOUR_LICENSE_ID", "YOUR_UNLOCK_CODE");
    }

    private void PrintDoc()
    {
        try
        {
            axFoxitReaderSDK1.OpenFile(_fileName, "");
        }
        catch
        {
            _exitCode = (int) ExitCode.CannotOpenPdf;
            throw;
        }
        
        try
        {
            PDFPrinter prn = axFoxitReaderSDK1.Printer;
            // An empty name keeps the control's current printer.
            if (!string.IsNullOrEmpty(_printerName))
                prn.printerName = _printerName;
            prn.numOfCopies = 1;
            prn.AutoCenter = true;
            prn.PrintQuiet();
        }
        catch
        {
            _exitCode = (int) ExitCode.PrintingFailed;
            throw;
        }
        
        try
        {
            axFoxitReaderSDK1.CloseFile();
        }
        catch
        {
            _exitCode = (int) ExitCode.CannotClosePdf;
            throw;
        }
    }
}
}
