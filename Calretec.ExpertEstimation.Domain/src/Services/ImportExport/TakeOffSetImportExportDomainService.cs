/*
 * Converts a project's take-off sets into export models and rebuilds them from those models on
 * import. Export reads the project's sets and maps each one to its name, description, reference
 * name, lines, defines and attributes. On each line, attribute values keyed by attribute Id are
 * written out under the attribute's name. Import reverses this. It builds each set's attribute
 * list first so that line values can be matched by name to the new attributes' Ids, then builds
 * the defines, then passes everything to the writable take-off set collection. Attribute names are
 * therefore the only link between lines and attributes in the exported data.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffDefines;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class TakeOffSetImportExportDomainService : DomainServiceThatWritesAggregates, ITakeOffSetImportExportDomainService, IImportAndExport
    {
        private readonly ITakeOffSetRepository _takeOffSetRepository;

        public TakeOffSetImportExportDomainService(ITakeOffSetRepository takeOffSetRepository, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _takeOffSetRepository = takeOffSetRepository;
        }

        public TakeOffSetExportModel[] Export(Guid projectId)
        {
            var takeOffsSets = _takeOffSetRepository.GetForRead(projectId, true).Items;

            // Produces one export model per set, in the order the repository returns them.
            return takeOffsSets
                .Select(ToExportModel)
                .ToArray();
        }

        private TakeOffSetExportModel ToExportModel(ITakeOffSet takeOffSet)
        {
            var takeOffAttributes = takeOffSet.TakeOffAttributeList.Items;
            // Maps Id to Name so that line attribute values can be exported by name; ToDictionary
            // throws if two attributes share an Id.
            var attributeNameLookup = takeOffAttributes
                .ToDictionary(a => a.Id, a => a.Name);

            return new TakeOffSetExportModel
            {
                Name = takeOffSet.Name,
                Description = takeOffSet.Description,
                ReferenceName = takeOffSet.ReferenceName,
                TakeOff = ToTakeOffExportModel(takeOffSet.TakeOff, attributeNameLookup),
                DefinesList = ToDefinesExportModel(takeOffSet.TakeOffDefineList),
                AttributesList = ToAttributesExportModel(takeOffSet.TakeOffAttributeList)
            };
        }

        private TakeOffAttributeListExportModel ToAttributesExportModel(ITakeOffAttributeList takeOffAttributeList)
        {
            return new TakeOffAttributeListExportModel
            {
                Attributes = takeOffAttributeList
                    .Items
                    .Select(ToAttributeExportModel)
                    .ToArray()
            };
        }

        private TakeOffAttributeExportModel ToAttributeExportModel(ITakeOffAttribute attribute)
        {
            return new TakeOffAttributeExportModel
            {
                Name = attribute.Name,
                Description = attribute.Description,
                SortOrder = attribute.SortOrder
            };
        }

        private TakeOffDefineListExportModel ToDefinesExportModel(ITakeOffDefineList takeOffDefineList)
        {
            return new TakeOffDefineListExportModel
            {
                Defines = takeOffDefineList.Items
                    .Select(ToDefineExportModel)
                    .ToArray()
            };
        }

        private TakeOffDefineExportModel ToDefineExportModel(ITakeOffDefine define)
        {
            return new TakeOffDefineExportModel
            {
                Name = define.Name,
                Description = define.Description,
                Value = define.Value
            };
        }

        /// <summary>
        /// Passes the set's Id-to-name lookup down to every line so each attribute value can be
        /// renamed.
        /// </summary>
        private TakeOffExportModel ToTakeOffExportModel(IUpdateableTakeOff takeOff, System.Collections.Generic.Dictionary<Guid, string> attributeNameLookup)
        {
            return new TakeOffExportModel
            {
                Lines = takeOff.Lines
                    .Select(l => ToLineExportModel(l, attributeNameLookup))
                    .ToArray()
            };
        }

        private TakeOffLineExportModel ToLineExportModel(ITakeOffLine line, System.Collections.Generic.Dictionary<Guid, string> attributeNameLookup)
        {
            // Each attribute value's key must be present in the lookup, or the indexer throws
            // KeyNotFoundException. Highlight is cast to the serializable color type used in the
            // export model.
            return new TakeOffLineExportModel
            {
                LineNumber = line.LineNumber,
                Comment = line.Comment,
                Formula = line.Formula,
                Define = line.Define,
                Unit = line.Unit,
                IsBold = line.IsBold,
                IsUnderlined = line.IsUnderlined,
                IsItalics = line.IsItalics,
                Highlight = (SerializableColor)line.Highlight,
                Attributes = line.AttributeValues
                    .Select(a => new TakeOffLineAttributeExportModel
                    {
                        TakeOffAttributeName = attributeNameLookup[a.Key],
                        Value = a.Value
                    }).ToArray()
            };
        }

        /// <summary>
        /// Does nothing when the model holds no take-off sets. Otherwise it loads the writable
        /// collection once under the unit of work and imports each exported set in order.
        /// </summary>
        public void Import(IProjectImportContext importContext)
        {
            if (importContext.ExportModel.TakeOffSets.IsNullOrEmpty())
            {
                return;
            }

            var takeOffSets = _takeOffSetRepository.GetForWrite(importContext.ProjectId, UnitOfWork);

            importContext.ExportModel.TakeOffSets.ForEach(c =>
            {
                // Built before the lines because FromExportModel resolves each line's attribute
                // names against this list.
                TakeOffAttributeList attributes = FromAttributeListExportModel(c.AttributesList);

                var takeOff = new TakeOff(c.TakeOff.Lines.Select(l => FromExportModel(l, attributes)));

                TakeOffDefineList defines = FromDefineListExportModel(c.DefinesList);

                var takeOffSet = takeOffSets.ImportTakeOffSet(importContext.ProjectId, c.Name, c.Description,
                    c.ReferenceName, takeOff, defines, attributes);

                // One TakeOffSetAdded fact is raised for each imported set, after ImportTakeOffSet
                // has returned it.
                DomainFacts.Raise(new TakeOffSetAdded(importContext.ProjectId, takeOffSet, takeOffSets.Items.Any()));
            });
        }

        private TakeOffAttributeList FromAttributeListExportModel(TakeOffAttributeListExportModel attributesList)
        {
            // A null Attributes array is treated as empty. The starting counter is the highest
            // given sort order plus one, or 0 + 1 = 1 when no attribute has a sort order, because
            // DefaultIfEmpty supplies the default value.
            var exportModelAttributes = attributesList.Attributes ?? Array.Empty<TakeOffAttributeExportModel>();
            var currentMaxSortOrder = exportModelAttributes
                .Where(a => a.SortOrder.HasValue)
                .Select(a => a.SortOrder.Value)
                .DefaultIfEmpty()
                .Max() + 1;

            var attributes = new System.Collections.Generic.List<TakeOffAttribute>(exportModelAttributes.Length);

            foreach (var a in exportModelAttributes)
            {
                // The counter advances for every attribute, not only for those that use it.
                // Missing sort orders therefore land above every given one, in input order.
                // Example: [2, null, 5, null] starts the counter at 6 and yields 2, 7, 5, 9.
                var sortOrder = a.SortOrder ?? currentMaxSortOrder;

                attributes.Add(new TakeOffAttribute(a.Name, a.Description, sortOrder));

                currentMaxSortOrder++;
            }

            // The rebuilt list gets a new Guid rather than keeping any identity from the export.
            return new TakeOffAttributeList(Guid.NewGuid(), attributes.ToArray());
        }
        
        /// <summary>
        /// Creates the line with an empty attribute dictionary, then fills it with values whose
        /// names match an attribute in the given list.
        /// </summary>
        private ITakeOffLine FromExportModel(TakeOffLineExportModel line, TakeOffAttributeList takeOffAttributeList)
        {
            var takeOffLine = new TakeOffLine(line.LineNumber, line.Comment, line.Formula, line.Define, line.Unit,
                new System.Collections.Generic.Dictionary<Guid, decimal?>(), line.IsBold, line.IsUnderlined,
                line.IsItalics, line.Highlight);

            // Rebuilt for every line. If two attributes in the list share a name, ToDictionary
            // throws here.
            var attributesLookup = takeOffAttributeList.Items.ToDictionary(a => a.Name, a => a.Id);

            foreach (var attribute in line.Attributes)
            {
                // A value whose attribute name is not in the set's list is dropped silently rather
                // than failing the import.
                if (!attributesLookup.ContainsKey(attribute.TakeOffAttributeName))
                {
                    continue;
                }

                var attributeId = attributesLookup[attribute.TakeOffAttributeName];

                takeOffLine.AttributeValues.Add(attributeId, attribute.Value);
            }

            return takeOffLine;
        }

        private TakeOffDefineList FromDefineListExportModel(TakeOffDefineListExportModel defineList)
        {
            // Each exported define becomes a TakeOffDefine, in the same order.
            return new TakeOffDefineList(defineList.Defines.Select(FromDefineExportModel).ToArray());
        }

        private TakeOffDefine FromDefineExportModel(TakeOffDefineExportModel define)
        {
            return new TakeOffDefine(define.Name, define.Description, define.Value);
        }
    }
}
