/*
 * Project fact that carries the take off define whose descriptor changed. It holds the define
 * object, not the old descriptor.
 */
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffDefines;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffDefines
{
    public class TakeOffDefineDescriptorChanged : ProjectRelatedFact
    {
        public TakeOffDefineDescriptorChanged(Guid projectId, TakeOffDefine takeOffDefine) : base(projectId)
        {
            TakeOffDefine = takeOffDefine;
        }

        public TakeOffDefine TakeOffDefine { get; set; }
    }
}
