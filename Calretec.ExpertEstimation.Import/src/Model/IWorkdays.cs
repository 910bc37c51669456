/*
 * Exposes workday settings as one raw string, which IWorkdaysMapper turns into Weekdays.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IWorkdays
    {
        string Workday { get; }
    }
}
