/*
 * Plain rule model used by the engine and selector. RoundingEngine fills it from configuration, or
 * a caller passes one to RoundingEngine(RoundingRuleSet).
 */
using System.Collections.Generic;

namespace CyroNia.Library.Rounding
{
    public class Condition
    {
      public string Key { get; set; }

      public string Value { get; set; }
    }

    /// <summary>
    /// Precision counts decimal places, and negative values round to tens, hundreds and so on.
    /// </summary>
    public class RoundingRule
    {
        public BaseAmountType BaseAmount { get; set; }

        public int Precision { get; set; }

        public RoundingMethod RoundingMethod { get; set; }

        public RoundingLevel RoundingLevel { get; set; }
    }

    public class RoundingRuleSet
    {
      public RoundingRule DefaultRoundingRule { get; set; }

      public List<Rule> Rules { get; set; }
    }

    public class Rule
    {
      public List<Condition> Conditions { get; set; }

      public RoundingRule RoundingRule { get; set; }
      
      public string Id { get; set; }
    }
}
