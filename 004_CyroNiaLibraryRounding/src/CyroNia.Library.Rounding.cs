/*
 * Holds the amount, purchase and receipt model and the RoundingEngine that rounds it. A
 * TaxFreeForm holds receipts, and each receipt groups its PurchaseItems into one Purchase per tax
 * rate. RoundingEngine.Process picks a rule from the form's properties and fills in each item's
 * missing net, gross or tax from the rule's base amount. It then sums items into per-rate purchase
 * totals, and sums those into per-rate and overall form totals. The rule's RoundingLevel decides
 * whether items, purchase totals or form totals are rounded. Rounding itself goes to an IRounding
 * chosen by name through IRoundingFactory, then through IDecimalFormatProvider when the precision
 * is positive.
 */
using System;
using System.Collections.Generic;

namespace CyroNia.Library.Rounding {
	
	/// <summary>
	/// The engine keeps Gross equal to Net plus Tax after it fills in or rounds these values.
	/// </summary>
	public class Amount {
		public decimal Gross { get; set; }
		
		public decimal Net { get; set; }
		
		public decimal Tax { get; set; }
	}
	
	public class AmountPerTaxRate {
		public System.Collections.Generic.Dictionary<decimal, Amount> Items { get; internal set; }
	}
}

namespace CyroNia.Library.Rounding {
	
	public class MathRounding : IRounding {
		
		/// <summary>
		/// A non-negative precision uses Math.Round, which rounds midpoints to even: 2.345 at
		/// precision 2 gives 2.34.
		/// </summary>
		public decimal Round(decimal amount, int precision) {
			if ((precision >= 0)) {
				return Math.Round(amount, precision);
			}
			// A negative precision rounds left of the point: 1250 at precision -2 is divided by
			// 100 to 12.5, rounded to even 12, and multiplied back to 1200.
			decimal v1 = ((decimal)(Math.Pow(10, Math.Abs(precision))));
			decimal result = (amount / v1);
			result = Math.Round(result, 0);
			return (result * v1);
		}
	}
	
	public class Purchase {
		
		/// <summary>
		/// Both members are created here so the engine can add items and totals without null
		/// checks.
		/// </summary>
		public Purchase() {
			this.TotalAmount = new Amount();
			this.PurchaseItemList = new System.Collections.Generic.List<PurchaseItem>();
		}
		
		public Amount TotalAmount { get; internal set; }
		
		public System.Collections.Generic.List<PurchaseItem> PurchaseItemList { get; internal set; }
	}
	
	public class PurchaseItem {
		
		public string PurchaseItemID { get; set; }
		
		public decimal TaxRate { get; set; }
		
		public Amount Amount { get; set; }
	}
	
	public class Receipt {
		
		public string ReceiptNumber { get; set; }
		
		public System.Collections.Generic.Dictionary<decimal, Purchase> PurchasePerTaxRate { get; internal set; }
		
		public Receipt() {
			this.PurchasePerTaxRate = new System.Collections.Generic.Dictionary<decimal, Purchase>();
		}
		
		/// <summary>
		/// Files the item under its TaxRate and creates the Purchase the first time that rate
		/// appears, so items with equal rates share one Purchase.
		/// </summary>
		public void AddPurchaseItem(PurchaseItem purchaseItem) {
			if ((PurchasePerTaxRate.ContainsKey(purchaseItem.TaxRate) == false)) {
				PurchasePerTaxRate.Add(purchaseItem.TaxRate, new Purchase());
			}
			this.PurchasePerTaxRate[purchaseItem.TaxRate].PurchaseItemList.Add(purchaseItem);
		}
	}
	
	public class RoundingEngine : IRoundingEngine {
		
		private readonly RoundingRuleSet _ruleSet;
		
		/// <summary>
		/// Loaded once and shared by every engine built with the parameterless constructor.
		/// </summary>
		private static CyroNia.Library.Rounding.Configuration.RoundingRulesSection _config;
		
		private readonly IRoundingFactory _roundingFactory;
		
		private readonly IDecimalFormatProvider _decimalFormatProvider;
		
		public RoundingEngine()
			: this(new RoundingFactory(), new DecimalFormatProvider()) {
			// If the section is absent, GetSection returns null and reading RoundingRuleSet on the
			// next step throws.
			if ((_config == null)) {
				_config = ((CyroNia.Library.Rounding.Configuration.RoundingRulesSection)(System.Configuration.ConfigurationManager.GetSection("RoundingRuleSetConfiguration")));
			}
			// Configuration strings become enums here, once, so an unknown name fails when the
			// engine is built rather than during Process.
			CyroNia.Library.Rounding.Configuration.RoundingRuleSet ruleSetConfig = _config.RoundingRuleSet;
			this._ruleSet = new RoundingRuleSet();
			this._ruleSet.DefaultRoundingRule = Translate(ruleSetConfig.DefaultRoundingRule);
			this._ruleSet.Rules = Translate(ruleSetConfig.Rules);
		}
		
		/// <summary>
		/// Uses a rule set built by the caller and reads no configuration.
		/// </summary>
		public RoundingEngine(RoundingRuleSet ruleSet)
			: this(new RoundingFactory(), new DecimalFormatProvider()) {
			this._ruleSet = ruleSet;
		}
		
		/// <summary>
		/// The other two constructors chain here for the factory and format provider before they
		/// set the rule set.
		/// </summary>
		public RoundingEngine(IRoundingFactory roundingFactory, IDecimalFormatProvider decimalFormatProvider) {
			this._roundingFactory = roundingFactory;
			this._decimalFormatProvider = decimalFormatProvider;
		}
		
		public void Process(TaxFreeForm form) {
			RoundingEngine.Validate(form);
			RoundingRuleSelector ruleEngine = new RoundingRuleSelector(this._ruleSet);
			Rule rule = ruleEngine.SelectRoundingRule(form.properties);
			// The chosen rule and its Id, possibly DEFAULT, are stored on the form so callers can
			// see what was applied.
			form.RoundingRule = rule.RoundingRule;
			form.RoundingRuleID = rule.Id;
			foreach (Receipt receipt in form.ReceiptList) {
				Purchase purchase;
				foreach (decimal taxRate in receipt.PurchasePerTaxRate.Keys) {
					purchase = receipt.PurchasePerTaxRate[taxRate];
					foreach (PurchaseItem item in purchase.PurchaseItemList) {
						// Missing values are derived before any rounding, so item-level rounding
						// works on complete amounts.
						RoundingEngine.CalculateMissingValues(item, form.RoundingRule);
						if ((form.RoundingRule.RoundingLevel == RoundingLevel.Item)) {
							this.Round(item.Amount, form.RoundingRule);
						}
					}
					// At Item level the purchase totals are built from already rounded items; at
					// other levels they are built from unrounded ones.
					RoundingEngine.CalculateTotalPerTaxRate(purchase);
					if ((form.RoundingRule.RoundingLevel == RoundingLevel.Receipt)) {
						this.Round(purchase.TotalAmount, form.RoundingRule);
					}
				}
			}
			// Form totals are built only after every receipt is done, and at Form level the
			// overall total and each per-rate total are rounded independently.
			RoundingEngine.CalculateFormTotals(form);
			if ((form.RoundingRule.RoundingLevel == RoundingLevel.Form)) {
				this.Round(form.TotalAmount, form.RoundingRule);
				foreach (System.Collections.Generic.KeyValuePair<decimal, Amount> item in form.TotalAmountPerTaxRate.Items) {
					this.Round(item.Value, form.RoundingRule);
				}
			}
		}
		
		private static void Validate(TaxFreeForm form) {
		}
		
		/// <summary>
		/// Each part is rounded on its own, and any gap goes into Tax. With Down at precision 2,
		/// Gross 10.00, Net 8.405 and Tax 1.595 round to 10.00, 8.40 and 1.59. Their sum is 9.99,
		/// so Tax becomes 1.60.
		/// </summary>
		private void Round(Amount amount, RoundingRule rule) {
			amount.Gross = this.Round(amount.Gross, rule);
			amount.Net = this.Round(amount.Net, rule);
			amount.Tax = this.Round(amount.Tax, rule);
			if ((amount.Gross != (amount.Net + amount.Tax))) {
				amount.Tax = (amount.Gross - amount.Net);
			}
		}
		
		/// <summary>
		/// Looks the method up by its lower-cased enum name: RoundingMethod.Up becomes "up", the
		/// factory key taken from UpRounding. If the factory returns null, the result stays 0. A
		/// positive precision then fixes the scale, so 12.5 at precision 2 becomes 12.50.
		/// </summary>
		private decimal Round(decimal amount, RoundingRule rule) {
			decimal roundedValue = ((decimal)(0));
			IRounding rounding = this._roundingFactory.CreateInstance(rule.RoundingMethod.ToString().ToLower());
			if ((rounding != null)) {
				roundedValue = rounding.Round(amount, rule.Precision);
			}
			if ((rule.Precision > 0)) {
				roundedValue = this._decimalFormatProvider.Format(roundedValue, rule.Precision);
			}
			return roundedValue;
		}
		
		/// <summary>
		/// Adds amounts into one entry per tax rate across all receipts, so a rate used on two
		/// receipts gives one combined entry. At Item level it sums the items directly; otherwise
		/// it sums the purchase totals.
		/// </summary>
		private static void CalculateFormTotals(TaxFreeForm form) {
			Purchase purchase;
			foreach (Receipt receipt in form.ReceiptList) {
				foreach (decimal taxRate in receipt.PurchasePerTaxRate.Keys) {
					purchase = receipt.PurchasePerTaxRate[taxRate];
					if ((form.TotalAmountPerTaxRate.Items.ContainsKey(taxRate) == false)) {
						form.TotalAmountPerTaxRate.Items.Add(taxRate, new Amount());
					}
					if ((form.RoundingRule.RoundingLevel == RoundingLevel.Item)) {
						foreach (PurchaseItem purchaseItem in purchase.PurchaseItemList) {
							form.TotalAmountPerTaxRate.Items[taxRate].Gross += purchaseItem.Amount.Gross;
							form.TotalAmountPerTaxRate.Items[taxRate].Net += purchaseItem.Amount.Net;
							form.TotalAmountPerTaxRate.Items[taxRate].Tax += purchaseItem.Amount.Tax;
						}
					}
					else {
						form.TotalAmountPerTaxRate.Items[taxRate].Gross += purchase.TotalAmount.Gross;
						form.TotalAmountPerTaxRate.Items[taxRate].Net += purchase.TotalAmount.Net;
						form.TotalAmountPerTaxRate.Items[taxRate].Tax += purchase.TotalAmount.Tax;
					}
				}
			}
			// The overall total is the sum of the per-rate entries.
			foreach (System.Collections.Generic.KeyValuePair<decimal, Amount> tax in form.TotalAmountPerTaxRate.Items) {
				form.TotalAmount.Gross += tax.Value.Gross;
				form.TotalAmount.Net += tax.Value.Net;
				form.TotalAmount.Tax += tax.Value.Tax;
			}
		}
		
		private static void CalculateTotalPerTaxRate(Purchase purchase) {
			foreach (PurchaseItem item in purchase.PurchaseItemList) {
				purchase.TotalAmount.Gross += item.Amount.Gross;
				purchase.TotalAmount.Net += item.Amount.Net;
				purchase.TotalAmount.Tax += item.Amount.Tax;
			}
		}
		
		/// <summary>
		/// BaseAmount names the value the caller supplied, and the others are derived from it and
		/// the percentage TaxRate. With GrossAmount, Gross 119 at rate 19 gives Net 119 / 1.19 =
		/// 100 and Tax 19.
		/// </summary>
		private static void CalculateMissingValues(PurchaseItem item, RoundingRule rule) {
			switch (rule.BaseAmount) {
				case BaseAmountType.GrossAmount:
					// Formatting with G29 and parsing back drops trailing zeros from the decimal's
					// scale.
					item.Amount.Net = decimal.Parse((item.Amount.Gross / (1 + (item.TaxRate / 100))).ToString("G29"));
					item.Amount.Tax = decimal.Parse((item.Amount.Gross - item.Amount.Net).ToString("G29"));
					break;
				case BaseAmountType.NetAmount:
					item.Amount.Gross = decimal.Parse((item.Amount.Net * (1 + (item.TaxRate / 100))).ToString("G29"));
					item.Amount.Tax = decimal.Parse((item.Amount.Gross - item.Amount.Net).ToString("G29"));
					break;
				case BaseAmountType.TaxAmount:
					// From the tax, Tax 19 at rate 19 gives Net 100 and Gross 119. A TaxRate of 0
					// makes this division throw DivideByZeroException.
					item.Amount.Net = decimal.Parse((item.Amount.Tax / (item.TaxRate / 100)).ToString("G29"));
					item.Amount.Gross = decimal.Parse((item.Amount.Net * (1 + (item.TaxRate / 100))).ToString("G29"));
					break;
			}
			// Only the TaxAmount branch can leave these apart, because the other two branches
			// already compute Tax as Gross minus Net.
			if ((item.Amount.Gross != (item.Amount.Net + item.Amount.Tax))) {
				item.Amount.Tax = (item.Amount.Gross - item.Amount.Net);
			}
		}
		
		/// <summary>
		/// Returns an empty list for a missing or empty collection. Otherwise it copies the rules
		/// in configuration order, which is the order the selector tries them.
		/// </summary>
		private static System.Collections.Generic.List<Rule> Translate(CyroNia.Library.Rounding.Configuration.Rules rules) {
			System.Collections.Generic.List<Rule> result = new System.Collections.Generic.List<Rule>();
			if (((rules == null) || (rules.Count == 0))) {
				return result;
			}
			foreach (CyroNia.Library.Rounding.Configuration.Rule ruleConfig in rules) {
				Rule rule = new Rule();
				rule.Conditions = new System.Collections.Generic.List<Condition>();
				rule.Id = ruleConfig.Id;
				rule.RoundingRule = Translate(ruleConfig.RoundingRule);
				foreach (CyroNia.Library.Rounding.Configuration.Condition configCondition in ruleConfig.Conditions) {
					rule.Conditions.Add(Translate(configCondition));
				}
				result.Add(rule);
			}
			return result;
		}
		
		/// <summary>
		/// Names match ignoring case, so "down" and "Down" both work. A name that matches no member
		/// makes Enum.Parse throw ArgumentException.
		/// </summary>
		private static RoundingRule Translate(CyroNia.Library.Rounding.Configuration.RoundingRule roundingRuleSetConfig) {
			RoundingRule roundingRule = new RoundingRule();
			roundingRule.BaseAmount = ((BaseAmountType)(Enum.Parse(typeof(BaseAmountType), roundingRuleSetConfig.BaseAmount, true)));
			roundingRule.Precision = roundingRuleSetConfig.Precision;
			roundingRule.RoundingLevel = ((RoundingLevel)(Enum.Parse(typeof(RoundingLevel), roundingRuleSetConfig.RoundingLevel, true)));
			roundingRule.RoundingMethod = ((RoundingMethod)(Enum.Parse(typeof(RoundingMethod), roundingRuleSetConfig.RoundingMethod, true)));
			return roundingRule;
		}
		
		private static Condition Translate(CyroNia.Library.Rounding.Configuration.Condition condition) {
			Condition translate = new Condition();
			translate.Key = condition.Key;
			translate.Value = condition.Value;
			return translate;
		}
	}
}

namespace CyroNia.Library.Rounding.Configuration {
	internal class NamespaceDoc {
	}

	/// <summary>
	/// Root section read by the parameterless RoundingEngine constructor, holding the single
	/// required RoundingRuleSet.
	/// </summary>
	public class RoundingRulesSection : System.Configuration.ConfigurationSection {
		
		[System.Configuration.ConfigurationPropertyAttribute("RoundingRuleSet", IsRequired=true)]
		public RoundingRuleSet RoundingRuleSet {
			get {
				return ((RoundingRuleSet)(this["RoundingRuleSet"]));
			}
			set {
				this["RoundingRuleSet"] = value;
			}
		}
	}
}

namespace CyroNia.Library.Rounding {
	
	internal class NamespaceDoc {
	}
}
