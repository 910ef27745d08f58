/*
 * Creates engines either from configuration or from a supplied rule set.
 */
namespace CyroNia.Library.Rounding
{
    public interface IRoundingRuleEngineFactory
    {
        IRoundingEngine CreateEngine();
        IRoundingEngine CreateEngine(RoundingRuleSet ruleSet);
    }
}
