/*
 * Drives a POSUI form on a real X display to check refund totals, printing, keyboard focus,
 * tourist validation, Japanese rounding and expression calculation. Open builds the form from the
 * DeskInfo made by Desk and the options in UIOptions.xml. It answers the form's configuration,
 * blocked-country and client-amount requests with handlers, and the amount handler records each
 * request so tests can see what the form sent. TypeIntoCell and EnterGoodsLine type a goods line
 * into the detailed-amounts grid, Press injects real key events through XTest and then pumps a
 * message loop, and Command finds a menu item by name. Tests that open the form hide and dispose
 * it in finally through Dismiss, while the last three tests build blocks with no form at all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.UserInterface;
using TalviTia.GripsNow.UserInterface.Controls;
using TalviTia.GripsNow.UserInterface.DisplayOptions;
using Xunit;

namespace TalviTia.GripsNow.UserInterface.Tests
{
    /// <summary>
    /// POSUI built from the UIOptions.xml that ships with 010; needs an X display (xvfb-run).
    /// The host's answers (desk configuration, client amounts, blocked countries) are given here
    /// the way 005's UIHandler gives them.
    /// </summary>
    [Collection("WinForms")]
    public class POSUITests
    {
        /// <summary>
        /// Reads UIOptions.xml from the test's output folder, so the file must be copied there with
        /// the build; each call loads the file again.
        /// </summary>
        private static UIOptions Options()
        {
            return UIOptions.DeserializeFromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UIOptions.xml"));
        }

        /// <summary>
        /// The desk holds one country (840, United States), VAT rates of 25 % and 8 %, a shop with
        /// country code 246, and one service that allows only payment method id 4.
        /// </summary>
        private static DeskInfo Desk()
        {
            var desk = new DeskInfo();
            desk.Countries = new List<ICountry> { new Country { Name = "United States", CountryCode = 840, AlpCode2 = "US", AlpCode3 = "USA" } };
            desk.VATRates = new List<IVATRate> { new VATRate(25m, 1), new VATRate(8m, 2) };
            desk.ShopData = new ShopData { ShopCode = "1234", ShopName1 = "Shop", ShopID = 1, DeskID = 1, ShopCountryCode = 246 };
            desk.Services = new List<IService> { new Service { Description = "Standard", ServiceID = 1, ServiceCode = "S", AllowedPaymentMethods = new[] { new PaymentMethod { Description = "Cash", PaymentMethodID = 4 } } } };
            desk.VatOffConfig = new VatOffConfiguration();
            // The remaining collections are set to empty lists rather than left null.
            desk.Goods = new List<IGood>();
            desk.ChildShops = new List<ShopResponse>();
            return desk;
        }

        private static POSUI Open(List<IChequeRequest> clientRequests)
        {
            var desk = Desk();
            var ui = new POSUI("test", desk, new string[0], new InputConfig(), new InvoiceConfig(), null, new PosuiDynamicArguments());
            // The configuration handed back reuses the services and VAT rates of the same desk
            // given to the constructor, so both sources agree; goods and logical blocks are empty.
            ui.GetDeskConfiguration += (s, e) => new DeskConfiguration { ServicesI = desk.Services.ToArray(), VATRates = desk.VATRates.Cast<VATRate>().ToArray(), GoodsI = new IGood[0], LogicalBlocksI = new ILogicalBlock[0] };
            // No country is blocked.
            ui.GetBlockedCountries += (s, e) => new BlockedCountryResponse { BlockedCountry = new BlockedCountry[0] };
            // Refund = VAT of the lines less a fee of 2.
            ui.GetClientAmounts += (s, e) =>
            {
                // Every request is appended, so tests read the latest one with Last(); earlier
                // entries come from earlier requests.
                clientRequests.Add(e.ChequeRequest);
                var refund = new RefundDetails();
                foreach (IAmounts a in e.ChequeRequest.ChequeDetailsI.AmountsI)
                {
                    refund.TotalGrossAmount += a.GrossAmount;
                    refund.TotalVATAmount += a.VATAmount;
                }
                // Worked example: one line with VAT 25.11 gives a refund of 25.11 − 2 = 23.11.
                refund.TotalRefundAmount = refund.TotalVATAmount - 2;
                return new Cheque { RefundI = refund };
            };
            // An empty dictionary, not null, for the editable config values.
            ui.EditableConfigValues = new System.Collections.Specialized.StringDictionary();
            // The handlers above are attached before LoadSettings and Show, so any request the
            // form raises while loading or showing already gets an answer; the cast gives the null
            // argument the IChequeRequest type.
            ui.LoadSettings(new List<ILogicalBlock>(), Options(), (IChequeRequest)null);
            ui.Show();
            // Pumps pending messages so the form's handles and layout exist before a test touches
            // its controls.
            Application.DoEvents();
            return ui;
        }

        /// <summary>As a clerk types into a cell: the clicked cell becomes current, a key starts the edit, the text goes
        /// into the editing control (a VAT rate is picked by the text the list shows).</summary>
        private static void TypeIntoCell(DataGridView grid, string column, string text)
        {
            // Always row 0: the helpers fill only the grid's first line.
            grid.CurrentCell = grid[column, 0];
            // The argument true selects all existing text; DoEvents then lets the editing control
            // appear before its Text is set.
            grid.BeginEdit(true);
            Application.DoEvents();
            // EditingControl is null until editing has begun, so BeginEdit must come first.
            grid.EditingControl.Text = text;
            // EndEdit commits the typed text into the cell's value.
            grid.EndEdit();
        }

        private static void EnterGoodsLine(POSUI ui, string rate, string gross)
        {
            DataGridView grid = ui.detailedAmountsBlock.Grid;
            grid.Focus();
            Application.DoEvents();
            // Quantity first, then the rate, then the gross amount, each committed before the next
            // cell is made current.
            TypeIntoCell(grid, "Quantity", "1");
            TypeIntoCell(grid, "VATRate", rate);
            TypeIntoCell(grid, "GrossAmount", gross);
            // Moving the current cell off GrossAmount and pumping messages lets the events of
            // leaving the edited cell be handled before the caller reads the results.
            grid.CurrentCell = grid["Quantity", 0];
            Application.DoEvents();
        }

        // Closing POSUI ends the process (it is the application's main window), so tests only hide it.
        private static void Dismiss(POSUI ui)
        {
            // Hide rather than Close (see above); Dispose then frees the form's resources.
            ui.Hide();
            ui.Dispose();
        }

        private static ToolStripMenuItem Command(ToolStripItemCollection items, string name)
        {
            // Only menu items are searched, so separators and other strip items are skipped.
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                // Depth first: an item's own name is checked before its submenus, and the first
                // match in menu order wins; null means no item of that name anywhere below.
                ToolStripMenuItem found = item.Name == name ? item : Command(item.DropDownItems, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Presses a key (an X keysym: Tab, Return) on the display as the keyboard does, through XTest, with
        /// the X focus on the screen's window; Mono hands it to the control that has the focus.</summary>
        private static void Press(Form ui, uint keysym)
        {
            // A null name opens the display named by the DISPLAY environment variable, which
            // xvfb-run sets.
            IntPtr display = XOpenDisplay(null);
            try
            {
                // revertTo 2 is RevertToParent; the X focus goes to the form's window so the faked
                // key reaches it.
                XSetInputFocus(display, ui.Handle, 2, IntPtr.Zero);
                // XTest fakes keycodes, not keysyms, so the keysym is mapped to the keycode of the
                // current keyboard map.
                uint key = XKeysymToKeycode(display, (UIntPtr)keysym);
                // A press followed by a release, both with no delay.
                XTestFakeKeyEvent(display, key, true, UIntPtr.Zero);
                XTestFakeKeyEvent(display, key, false, UIntPtr.Zero);
                // XSync flushes both events to the server before the connection is closed.
                XSync(display, false);
            }
            finally
            {
                XCloseDisplay(display);
            }
            // The program's message loop, not DoEvents: only the loop hands Tab and Return to the dialog keys first.
            var context = new ApplicationContext();
            // After 400 ms the tick stops the timer and ends the loop, so Application.Run returns.
            var stop = new Timer { Interval = 400 };
            stop.Tick += (s, e) => { stop.Stop(); context.ExitThread(); };
            stop.Start();
            Application.Run(context);
            stop.Dispose();
        }

        [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")] private static extern int XSync(IntPtr display, bool discard);
        [DllImport("libX11.so.6")] private static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);
        [DllImport("libX11.so.6")] private static extern byte XKeysymToKeycode(IntPtr display, UIntPtr keysym);
        [DllImport("libXtst.so.6")] private static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool isPress, UIntPtr delay);

        [Fact]
        public void EnteringAGoodsLineUpdatesTheRefundAmounts()
        {
            var requests = new List<IChequeRequest>();
            POSUI ui = Open(requests);
            try
            {
                // VAT from a gross of 125.55 at 25 % is 125.55 × 25 / 125 = 25.11, and the
                // handler's refund is 25.11 − 2 = 23.11.
                EnterGoodsLine(ui, "25.00", "125.55");

                // Single: the form's latest request must hold exactly this one line.
                IAmounts line = requests.Last().ChequeDetailsI.AmountsI.Single();
                Assert.Equal(125.55m, line.GrossAmount);
                Assert.Equal(25.11m, line.VATAmount);
                // The form shows totals as text in the current culture, so they are parsed with
                // that culture.
                Assert.Equal(125.55m, decimal.Parse((string)ui.GetFieldValue("TotalPurchaseAmount"), System.Globalization.CultureInfo.CurrentCulture));
                Assert.Equal(23.11m, decimal.Parse((string)ui.GetFieldValue("TotalRefundAmount"), System.Globalization.CultureInfo.CurrentCulture));
            }
            finally
            {
                Dismiss(ui);
            }
        }

        [Fact]
        public void PrintRaisesIssueRenderedChequeRequestWithTravellerAndGoods()
        {
            POSUI ui = Open(new List<IChequeRequest>());
            // The print result dialog that follows is closed as soon as it shows.
            var closer = new Timer { Interval = 200 };
            // A Forms timer ticks on the UI thread, so it also fires inside the loop of a modal
            // dialog opened by the click, letting PerformClick return; ToArray copies the list
            // because closing a form changes OpenForms.
            closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) if (f != ui) f.Close(); };
            try
            {
                IChequeRequest issued = null;
                ui.IssueRenderedChequeRequest += (s, e) => issued = e.ChequeRequest;
                var tourist = (TouristBlock)ui.Controls.Find("touristBlock", true).Single();
                // Country code 840 matches the desk's only country.
                tourist.TouristDetails = new TouristDetails { FirstName = "Ada", LastName = "Lovelace", PassportNumber = "P1234567", PassportNumISOCode = "840", CountryCode = 840 };
                EnterGoodsLine(ui, "25.00", "100");

                // Started just before the click, so nothing opened earlier is closed.
                closer.Start();
                // Finds the print command by name anywhere in the main menu and clicks it as a
                // user would.
                Command(((MenuStrip)ui.Controls.Find("menuStrip1", true).Single()).Items, "cmdPrintCheque").PerformClick();

                Assert.NotNull(issued);
                Assert.Equal("Lovelace", issued.TouristInfoI.LastName);
                Assert.Equal("840", issued.TouristInfoI.PassportNumISOCode);
                Assert.Equal(840, issued.TouristInfoI.CountryCode);
                Assert.Equal(100m, issued.ChequeDetailsI.AmountsI.Single().GrossAmount);
            }
            finally
            {
                // Stopped in finally, so it stops even when an assertion fails.
                closer.Stop();
                Dismiss(ui);
            }
        }

        /// <summary>Return typed into a list (an item picker or a plain combo box) moves on as Tab does: one field.</summary>
        [Fact]
        public void ReturnInAListMovesTheFocusOneFieldOnAsTabDoes()
        {
            POSUI ui = Open(new List<IChequeRequest>());
            try
            {
                // Both controls are found by name anywhere in the form's control tree.
                foreach (string name in new[] { "IssuedBy", "RefundMethod" })
                {
                    var list = (ComboBox)ui.Controls.Find(name, true).Single();
                    var landed = new List<string>();
                    // 0xff09 is Tab and 0xff0d is Return; each press starts from the same focused
                    // list, so the two moves are compared from one place.
                    foreach (uint key in new uint[] { 0xff09, 0xff0d })
                    {
                        list.Focus();
                        Application.DoEvents();
                        Press(ui, key);
                        Control active = ui;
                        // A container's active control can itself be a container, so the chain is
                        // followed down to the innermost active control.
                        while (active is ContainerControl && ((ContainerControl)active).ActiveControl != null)
                            active = ((ContainerControl)active).ActiveControl;
                        landed.Add(active.Name);
                    }
                    // Tab must leave the list, and Return must land on the same control that Tab
                    // did.
                    Assert.NotEqual(name, landed[0]);
                    Assert.Equal(landed[0], landed[1]);
                }
            }
            finally
            {
                Dismiss(ui);
            }
        }

        [Fact]
        public void TouristBlockReportsEveryEmptyMandatoryField()
        {
            var block = new TouristBlock();
            // Options of the first block type in UIOptions.xml; the block is made without any
            // form.
            block.LoadOptions(Options().BlockCollection.Cast<BlockType>().First().TouristBlockOptions, true);
            var invalid = new List<string>();
            block.InvalidEntry += (s, e) => invalid.Add(e.FieldName);

            // Only a first name is given; the last name is the empty string.
            block.SetTouristName("Ada", "");

            Assert.False(block.EntriesValid());
            // Sorted before comparing, so the order in which the block reports does not matter;
            // the empty last name counts like the fields never set.
            Assert.Equal(new[] { "Country", "IssuedBy", "LastName", "Passport" }, invalid.OrderBy(n => n));
        }

        [Fact]
        public void JapaneseTotalsAreRoundedToWholeYenHalvesToEven()
        {
            var block = new DetailedAmountsBlock();
            var lines = new DetailedAmountsList(10);
            // Gross 2.70 at 8 % is net 2.50: net rounds to 2 (half to even), gross to 3, VAT 1.
            lines.Add(new DetailedAmounts { GrossAmount = 2.70m, VATRate = 8m, NetAmount = 2.50m, VATAmount = 0.20m });
            block.DetailedAmounts = lines;

            // 392 is Japan's numeric country code; 246 serves as a country without the whole-yen
            // rule.
            IRefundDetails japan = block.CalcTotalAmounts(392);
            IRefundDetails other = block.CalcTotalAmounts(246);

            // Rounding 0.20 would give 0, so the VAT of 1 equals the whole gross less the whole
            // net, 3 − 2.
            Assert.Equal(new[] { 3m, 2m, 1m }, new[] { japan.TotalGrossAmount, japan.TotalNetAmount, japan.TotalVATAmount });
            // The other country keeps 2.70; its VAT is rounded to cents before comparing, so
            // digits beyond cents do not matter.
            Assert.Equal(new[] { 2.70m, 0.20m }, new[] { other.TotalGrossAmount, decimal.Round(other.TotalVATAmount, 2) });
        }

        [Fact]
        public void OnTheFlyCalcEvaluatesTheTypedExpressionWithLua()
        {
            // en-US makes the dot the decimal separator, so 12.5 × 2 + 1 = 26.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            // A static switch, so it stays on for any later code in the same process.
            OnTheFlyCalc.UseOnTheFlyCalc = true;

            Assert.Equal("26", OnTheFlyCalc.TryDoCalc("12.5*2+1"));
        }
    }
}
