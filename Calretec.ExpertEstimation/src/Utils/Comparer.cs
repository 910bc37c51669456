/*
 * Base for comparers that hold an ILogic which records differences. ClearDifferences forwards to
 * it, so one instance can be reused across comparisons.
 */
namespace Calretec.ExpertEstimation.Utils
{
    public abstract class Comparer
    {
        private readonly ILogic _logicParser;
        protected const string DoesNotExistStatus = "Doesn't exist";

        protected Comparer(ILogic logic)
        {
            _logicParser = logic;
        }

        public ILogic Parser => _logicParser;

        public void ClearDifferences()
        {
            _logicParser.ClearDifferences();
        }
    }
}
