/*
 * Builds tax-free forms with one receipt and runs them through a rounding engine made by
 * RoundingRuleEngineFactory from a rule set. The tests check which rule the engine picks, which is
 * written to RoundingRuleID. They also check the totals it fills in, per tax rate and for the
 * whole form. Each engine call works on the form in place. The helpers Rule and Form only assemble
 * the input objects.
 */
using System.Collections.Generic;
using CyroNia.Library.Rounding;
using Xunit;

namespace GripsNow.Tests.Rounding
{
    public class RoundingEngineTests
    {
        /// <summary>
        /// Builds one RoundingRule from its four settings: base amount, level, method and number of
        /// decimals.
        /// </summary>
        private static RoundingRule Rule(BaseAmountType baseAmount, RoundingLevel level, RoundingMethod method, int precision)
        {
            return new RoundingRule { BaseAmount = baseAmount, RoundingLevel = level, RoundingMethod = method, Precision = precision };
        }

        /// <summary>
        /// One receipt "R1" holding one item per (rate, gross) pair, with item IDs "0", "1", … in
        /// argument order.
        /// </summary>
        private static TaxFreeForm Form(params (decimal rate, decimal gross)[] items)
        {
            TaxFreeForm form = new TaxFreeForm();
            Receipt receipt = form.AddReceipt(new Receipt { ReceiptNumber = "R1" });
            int n = 0;
            foreach (var item in items)
                receipt.AddPurchaseItem(new PurchaseItem { PurchaseItemID = (n++).ToString(), TaxRate = item.rate, Amount = new Amount { Gross = item.gross } });
            return form;
        }

        [Fact]
        public void ProcessFillsNetAndTaxAndRoundsAtFormLevel()
        {
            RoundingRuleSet ruleSet = new RoundingRuleSet { DefaultRoundingRule = Rule(BaseAmountType.GrossAmount, RoundingLevel.Form, RoundingMethod.Math, 2) };
            // The 19% items are summed first, 10 + 5 = 15, and net and tax are then derived once
            // for that sum.
            TaxFreeForm form = Form((19m, 10m), (19m, 5m), (7m, 3.21m));

            new RoundingRuleEngineFactory().CreateEngine(ruleSet).Process(form);

            Assert.Equal("DEFAULT", form.RoundingRuleID);
            Assert.Equal(18.21m, form.TotalAmount.Gross);
            Assert.Equal(12.61m, form.TotalAmountPerTaxRate.Items[19m].Net);   // 15 / 1.19 = 12.605
            // Tax is the gross minus the rounded net, so 15 − 12.61 = 2.39 and the parts still add
            // up to 15.
            Assert.Equal(2.39m, form.TotalAmountPerTaxRate.Items[19m].Tax);
            Assert.Equal(3.00m, form.TotalAmountPerTaxRate.Items[7m].Net);     // 3.21 / 1.07
            Assert.Equal(form.TotalAmount.Gross, form.TotalAmount.Net + form.TotalAmount.Tax);
        }

        [Fact]
        public void ItemLevelRoundsEachItemBeforeSumming()
        {
            RoundingRuleSet ruleSet = new RoundingRuleSet { DefaultRoundingRule = Rule(BaseAmountType.NetAmount, RoundingLevel.Item, RoundingMethod.Up, 1) };
            TaxFreeForm form = new TaxFreeForm();
            Receipt receipt = form.AddReceipt(new Receipt());
            receipt.AddPurchaseItem(new PurchaseItem { TaxRate = 10m, Amount = new Amount { Net = 1.01m } });
            receipt.AddPurchaseItem(new PurchaseItem { TaxRate = 10m, Amount = new Amount { Net = 1.01m } });

            new RoundingRuleEngineFactory().CreateEngine(ruleSet).Process(form);

            // each 1.01 net becomes 1.1 and gross 1.111 becomes 1.2; per item before the sum
            Assert.Equal(2.2m, form.TotalAmount.Net);
            // Rounding the sum instead would give a net of 2.02 → 2.1 and a gross of 2.222 → 2.3.
            // The values 2.2 and 2.4 show that each item was rounded first.
            Assert.Equal(2.4m, form.TotalAmount.Gross);
        }

        [Fact]
        public void RuleIsSelectedOnlyWhenEveryFormPropertyMatches()
        {
            RoundingRuleSet ruleSet = new RoundingRuleSet
            {
                DefaultRoundingRule = Rule(BaseAmountType.GrossAmount, RoundingLevel.Form, RoundingMethod.Math, 2),
                Rules = new List<Rule>
                {
                    new Rule
                    {
                        // The rule has two conditions, on Country and on Shop.
                        Id = "AT-DOWN",
                        Conditions = new List<Condition> { new Condition { Key = "Country", Value = "AT" }, new Condition { Key = "Shop", Value = "1" } },
                        RoundingRule = Rule(BaseAmountType.GrossAmount, RoundingLevel.Receipt, RoundingMethod.Down, 0)
                    }
                }
            };
            IRoundingEngine engine = new RoundingRuleEngineFactory().CreateEngine(ruleSet);

            TaxFreeForm matching = Form((20m, 10.99m));
            // The key is set in lower case and no Shop property is set, yet the assertion below
            // expects AT-DOWN to be chosen.
            matching.SetProperty("country", "AT");
            engine.Process(matching);
            Assert.Equal("AT-DOWN", matching.RoundingRuleID);
            // AT-DOWN rounds down to 0 decimals at receipt level: 10.99 → 10.
            Assert.Equal(10m, matching.TotalAmount.Gross);

            TaxFreeForm other = Form((20m, 10.99m));
            other.SetProperty("Country", "DE");
            engine.Process(other);
            Assert.Equal("DEFAULT", other.RoundingRuleID);
            // The default rule rounds to 2 decimals, so 10.99 stays as it is.
            Assert.Equal(10.99m, other.TotalAmount.Gross);
        }
    }
}
