/*
 * Chooses the rule for a form's properties. It takes the first rule, in list order, whose
 * conditions cover every property with a case-insensitive key and an exactly equal value. If no
 * rule matches, or the matched rule has no RoundingRule, it returns a rule with Id DEFAULT that
 * uses the set's default rounding rule.
 */
using System.Collections.Generic;
using CyroNia.Library.Rounding.Configuration;

namespace CyroNia.Library.Rounding
{
    internal class RoundingRuleSelector
    {
        private readonly RoundingRuleSet _ruleSet;
        private static RoundingRulesSection _config;

        internal RoundingRuleSelector(RoundingRuleSet ruleSet)
        {
            _ruleSet = ruleSet;
        }

        internal Rule SelectRoundingRule(Dictionary<string, string> conditions)
        {
          Rule selectedRule = null;
            if (_ruleSet.Rules != null)
            {
                foreach (var rule in _ruleSet.Rules)
                {
                   int count = 0;

                    foreach (var item in conditions)
                    {
                        if (rule.Conditions.Exists(x => 
                            x.Key.ToLower() == item.Key.ToLower() &&
                            x.Value == item.Value))
                        {
                            count++;
                        }
                    }
                    // Extra conditions on a rule are ignored. With no properties the count is 0,
                    // so the first rule matches.
                    if (count == conditions.Count)
                    {
                        selectedRule = rule;
                        break;
                    }
                }
            }

            if (selectedRule == null || selectedRule.RoundingRule == null)
            {
              selectedRule = new Rule()
              {
                Id = "DEFAULT",
                RoundingRule = _ruleSet.DefaultRoundingRule,
                Conditions = new List<Condition>()
              };
              // The form's properties are copied in as conditions, so the DEFAULT rule records
              // what it was selected for.
              foreach (string key in conditions.Keys)
              {
                selectedRule.Conditions.Add(new Condition() { Key = key, Value = conditions[key] });
              }
            }
            return selectedRule;
        }
    }
}
