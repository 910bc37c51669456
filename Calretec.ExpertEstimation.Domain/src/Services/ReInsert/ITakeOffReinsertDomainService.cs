/*
 * Declares two-way reinsert mappings for a take-off and for its define and attribute lists. None
 * of its methods takes a project id or a parent entity.
 */
namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    using Calretec.ExpertEstimation.Dtos.TakeOffs;
    using Entities.TakeOffSetAggregate.TakeOffAttributes;
    using Entities.TakeOffSetAggregate.TakeOffDefines;
    using ExpertEstimation.Interfaces;
    using ExpertEstimation.ReInsert;

    public interface ITakeOffReinsertDomainService
    {
        TakeOffReinsertModel ToReinsertModel(ITakeOff takeOff);

        /// <summary>
        /// It returns IUpdateableTakeOff, while ToReinsertModel accepts a plain ITakeOff.
        /// </summary>
        IUpdateableTakeOff FromReinsertModel(TakeOffReinsertModel takeOff);

        TakeOffDefineListReinsertModel DefineListToReInsertModel(ITakeOffDefineList takeOffDefine);

        /// <summary>
        /// Define and attribute lists go in as interfaces but come back as the concrete
        /// TakeOffDefineList and TakeOffAttributeList types.
        /// </summary>
        TakeOffDefineList DefineListFromReinsertModel(TakeOffDefineListReinsertModel takeOffDefines);

        TakeOffAttributeList AttributeListFromReinsertModel(TakeOffAttributeListReinsertModel takeOffAttributeList);

        TakeOffAttributeListReinsertModel AttributeListToReinsertModel(ITakeOffAttributeList takeOffAttributeList);
    }
}
