/*
 * Contract for converting a project's workday text into a Weekdays value.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Import.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface IWorkdaysMapper
    {
        Weekdays GetWorkdays(IWorkdays workdays);
    }
}
