/*
 * Builds RoundingEngine instances, either configured from the application configuration or from a
 * rule set the caller supplies.
 */
namespace CyroNia.Library.Rounding
{
    public class RoundingRuleEngineFactory : IRoundingRuleEngineFactory
    {
        public IRoundingEngine CreateEngine()
        {
            return new RoundingEngine();
        }

        public IRoundingEngine CreateEngine(RoundingRuleSet ruleSet)
        {
            return new RoundingEngine(ruleSet);
        }
    }
}
