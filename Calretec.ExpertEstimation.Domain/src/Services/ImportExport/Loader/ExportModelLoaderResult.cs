/*
 * Immutable result of ExportModelHelper.LoadExportModel: the project XML, save point and
 * attachment bytes keyed by GUID, optional archive bytes, and which encryption format was read.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Loader;

public class ExportModelLoaderResult
{
    public XmlDocument XmlDocument { get; }

    public Dictionary<Guid, byte[]> SavePointDataById { get; }

    public byte[] ArchiveData { get; }
        
    public Dictionary<Guid, byte[]> AttachmentDataById { get; }
        
    public ProjectExportEncryptionType ExportEncryptionType { get; }

    public ExportModelLoaderResult(XmlDocument xmlDocument, Dictionary<Guid, byte[]> savePointDataById, byte[] archiveData, Dictionary<Guid, byte[]> attachmentDataById, ProjectExportEncryptionType exportEncryptionType)
    {
        XmlDocument = xmlDocument;
        ArchiveData = archiveData;
        AttachmentDataById = attachmentDataById;
        ExportEncryptionType = exportEncryptionType;
            
        // A null save point map becomes an empty dictionary so callers can always enumerate it;
        // the other arguments, including a null archive, are stored as given.
        SavePointDataById = savePointDataById ?? new Dictionary<Guid, byte[]>();
    }
}
