namespace Calretec.ExpertEstimation.Domain.Checks
{
    /// <summary>
    /// A question put to the check handlers before an operation goes ahead; the handlers record
    /// their findings on the check itself.
    /// </summary>
    public interface ICheck
    {
    }
}
