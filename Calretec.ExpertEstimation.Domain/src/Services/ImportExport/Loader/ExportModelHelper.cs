/*
 * Turns an encrypted project export, given as byte chunks, into an XML document plus tables of
 * binary payloads, and later puts those payloads back onto a ProjectExportModel. LoadExportModel
 * identifies the format from the first three bytes and refuses anything it does not recognise.
 * Version 1 is a decrypted GZip of one XML document whose save point data is embedded as base64
 * text. Version 2 is a decrypted zip whose entries hold the XML, an archive blob, save points and
 * attachments. ReinsertElementsIntoModel matches the collected bytes to model items by Id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Wrappers;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Loader;

public static class ExportModelHelper
{
    /// <summary>
    /// extractSavePoints only affects version 1; in version 2 the save point entries in the zip are
    /// always read.
    /// </summary>
    public static ExportModelLoaderResult LoadExportModel(byte[][] data, bool extractSavePoints = true)
    {
        var dataStreamEncryptionType = DetermineEncryptionType(data);

        // Unrecognised marker bytes give None, so data in neither encrypted format is refused here
        // rather than parsed.
        if (dataStreamEncryptionType == ProjectExportEncryptionType.None)
        {
            throw new ProjectShouldAlwaysBeEncryptedException();
        }

        return GetExportModelLoaderResult(data, extractSavePoints);
    }

    private static ExportModelLoaderResult GetExportModelLoaderResult(byte[][] data, bool extractSavePoints)
    {
        var savePointDataById = new Dictionary<Guid, byte[]>();
        var savePointDataIdById = new Dictionary<Guid, Guid>();
        var document = new XmlDocument();

        byte[] archiveData = null;
        var attachmentDataById = new Dictionary<Guid, byte[]>();

        // Computed again here; because LoadExportModel already excluded None, the switch only
        // needs the two versions.
        var dataStreamEncryptionType = DetermineEncryptionType(data);

        switch (dataStreamEncryptionType)
        {
            case ProjectExportEncryptionType.Version1Encryption:
            {
                LoadDocumentForVersion1Encryption(data, savePointDataById, savePointDataIdById, document,
                    extractSavePoints);
                break;
            }
            case ProjectExportEncryptionType.Version2Encryption:
            {
                LoadDocumentForVersion2Encryption(data, document, savePointDataById, attachmentDataById, out archiveData);

                break;
            }
        }

        // Version 1 extraction stores each payload under a fresh GUID G1 and links the save
        // point's Id A to it, so this rekeys the result to {A: bytes}. Version 2 entries are
        // already keyed by save point Id and leave the link map empty, so the payload map is used
        // as it is.
        var ss = savePointDataIdById.Any()
            ? savePointDataIdById.ToDictionaryWithCapacity(kvp => kvp.Key, kvp => savePointDataById[kvp.Value])
            : savePointDataById;

        return new ExportModelLoaderResult(
            xmlDocument: document,
            savePointDataById: ss,
            archiveData: archiveData,
            attachmentDataById: attachmentDataById,
            exportEncryptionType: dataStreamEncryptionType
        );
    }

    /// <summary>
    /// Version 2: after the marker bytes, the rest is decrypted in full into memory and rewound
    /// before the zip is opened over it.
    /// </summary>
    private static void LoadDocumentForVersion2Encryption(byte[][] data, XmlDocument document, Dictionary<Guid, byte[]> savePointDataById,
        Dictionary<Guid, byte[]> attachmentDataById, out byte[] archiveData)
    {
        archiveData = null;
        using (var ms = MemoryStreamManager.GetRecyclableMemoryStreamInstance(data))
        {
            // Skips the three marker bytes that DetermineEncryptionType matched, so decryption
            // starts after them.
            ms.Position = 3;
            using var decryptedStream = MemoryStreamManager.GetRecyclableMemoryStreamInstance();
            {
                using var aesManaged = CryptographyExtensions.GetConfiguredAesManaged(null);
                using var cryptoStreamDecrypt = new CryptoStream(ms, aesManaged.CreateDecryptor(), CryptoStreamMode.Read);
                
                cryptoStreamDecrypt.CopyTo(decryptedStream);

                decryptedStream.Position = 0;

                using var archive = new ZipArchive(decryptedStream, ZipArchiveMode.Read, true);

                foreach (var entry in archive.Entries)
                {
                    using var entryStream = entry.Open();
                    
                    // Entries are told apart by name: data is the project XML, archive is an
                    // opaque blob, and entries under a savepoint or attachment prefix are named by
                    // the GUID of their owner. Any other entry is ignored.
                    if (entry.Name == "data")
                    {
                        document.Load(entryStream);
                        continue;
                    }

                    if (entry.Name == "archive")
                    {
                        archiveData = entryStream.ReadWithBuffer();
                        continue;
                    }
                        
                    if (entry.FullName.StartsWith("savepoint"))
                    {
                        // new Guid throws FormatException if the entry name is not a GUID, which
                        // aborts the whole load; a later entry with the same GUID replaces the
                        // earlier bytes.
                        var savePointId = new Guid(entry.Name);
                        savePointDataById[savePointId] = entryStream.ReadWithBuffer();
                        continue;
                    }

                    if (entry.FullName.StartsWith("attachment"))
                    {
                        var attachmentId = new Guid(entry.Name);
                        attachmentDataById[attachmentId] = entryStream.ReadWithBuffer();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Version 1: marker bytes, then encrypted GZip data holding one XML document. When
    /// extractSavePoints is set, the XML is rewritten in one pass so that save point payloads end
    /// up in the dictionaries instead of the XmlDocument.
    /// </summary>
    private static void LoadDocumentForVersion1Encryption(byte[][] data, Dictionary<Guid, byte[]> savePointDataById, Dictionary<Guid, Guid> savePointDataIdById, XmlDocument document, bool extractSavePoints)
    {
        using var gzipDecompressedStream = MemoryStreamManager.GetRecyclableMemoryStreamInstance();

        // Decompress into MemoryStream
        using (var ms = MemoryStreamManager.GetRecyclableMemoryStreamInstance(data))
        {
            ms.Position = 3;

            // Creates the AES instance for decryption
            using (var aesManaged = CryptographyExtensions.GetConfiguredAesManaged(null))
            // Passes the decryption transform to the CryptoStream
            using (var cryptoStreamDecrypt =
                   new CryptoStream(ms, aesManaged.CreateDecryptor(), CryptoStreamMode.Read))
            using (var gzipStream =
                   new GZipStream(cryptoStreamDecrypt, CompressionMode.Decompress, true))
            {
                // Decompresses fully into memory so the result can be rewound and read by either
                // XmlReader or XmlDocument.
                gzipStream.CopyTo(gzipDecompressedStream);
            }
        }
            

        gzipDecompressedStream.Position = 0;

        if (extractSavePoints)
        {
            using var preProcessedData = MemoryStreamManager.GetRecyclableMemoryStreamInstance();

            // CheckCharacters false lets text with characters that are invalid in XML be read;
            // ReadWriteValueInChunks drops those characters before writing.
            using (var readEncStream = XmlReader.Create(gzipDecompressedStream,
                       new XmlReaderSettings { CheckCharacters = false }))
            using (var writeEncStream = XmlWriter.Create(preProcessedData))
            {
                ExtractSavePointDataToTemporaryFiles(readEncStream, writeEncStream, savePointDataById, savePointDataIdById);
                    
                preProcessedData.Position = 0;

                document.Load(preProcessedData);
            }
        }
        else
        {
            document.Load(gzipDecompressedStream);
        }
    }

    /// <summary>
    /// Copies the XML node by node from reader to writer. The text of a Data element inside
    /// ProjectSavePoint is not copied: it is decoded into fileNames under a fresh GUID, and the Id
    /// text that follows it maps that Id to the fresh GUID. Only element, end element, text and
    /// whitespace nodes are copied; other node kinds, such as comments or CDATA, are dropped.
    /// </summary>
    private static void ExtractSavePointDataToTemporaryFiles(XmlReader reader, XmlWriter writer, Dictionary<Guid, byte[]> fileNames, Dictionary<Guid, Guid> savePointDataIdById)
    {
        Guid? currentSavePointDataFileId = null;

        string currentElementName;

        var writingDataElement = false;
        var writingProjectSavePointElement = false;
        var writingIdElement = false;

        // The ProjectSavePoint flag is set on its start tag and cleared on its end tag; Data and
        // Id toggle their own flags only while it is set. For
        // <ProjectSavePoint><Data>x</Data><Id>A</Id></ProjectSavePoint>, writingDataElement is on
        // for x and writingIdElement is on for A.
        void UpdateState(bool isStartElement)
        {
            if (currentElementName == "ProjectSavePoint")
            {
                writingProjectSavePointElement = isStartElement;
            }
            else if (currentElementName == "Data" && writingProjectSavePointElement)
            {
                writingDataElement = isStartElement;
            }
            else if (currentElementName == "Id" && writingProjectSavePointElement)
            {
                writingIdElement = isStartElement;
            }
        }

        while (reader.Read())
        {
            currentElementName = reader.LocalName;

            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                {
                    // Handle start tags

                    writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);

                    UpdateState(true);

                    if (reader.HasAttributes)
                    {
                        writer.WriteAttributes(reader, true);
                    }

                    // Empty elements produce no EndElement node, so the state is cleared and the
                    // element is closed here.
                    if (reader.IsEmptyElement)
                    {
                        UpdateState(false);
                        writer.WriteEndElement();
                    }

                    break;
                }
                case XmlNodeType.EndElement:
                {
                    // Handle end tags
                    writer.WriteEndElement();
                    UpdateState(false);
                    break;
                }
                case XmlNodeType.Text:
                {
                    // The payload is not written, leaving an empty Data element in the rewritten
                    // XML.
                    if (writingDataElement)
                    {
                        // Order matters: Id is linked only while a payload GUID is pending, so
                        // when Id precedes Data it is copied as plain text instead.
                        currentSavePointDataFileId = Guid.NewGuid();
                        fileNames[currentSavePointDataFileId.Value] = ReadValueChunks(reader);
                    }
                    else if (writingIdElement && currentSavePointDataFileId.HasValue)
                    {
                        var guid = new Guid(reader.Value);
                        savePointDataIdById[guid] = currentSavePointDataFileId.Value;
                        // Clearing the pending GUID keeps a later Id from being linked to the same
                        // payload.
                        currentSavePointDataFileId = null;
                        writer.WriteValue(reader.Value);
                    }
                    else
                    {
                        ReadWriteValueInChunks(reader, writer, currentElementName);
                    }

                    break;
                }
                case XmlNodeType.Whitespace:
                {
                    // Handle whitespace
                    writer.WriteWhitespace(reader.Value);
                    break;
                }
            }

            writer.Flush();
        }
    }

    /// <summary>
    /// Decodes the current text node from base64 while reading it in chunks of up to 1024
    /// characters. FromBase64Transform inside a write-mode CryptoStream converts the bytes as they
    /// are written, so the text is never held as one string.
    /// </summary>
    private static byte[] ReadValueChunks(XmlReader reader)
    {
        using var ms = MemoryStreamManager.GetRecyclableMemoryStreamInstance();
            
        using (var cryptoStream = new CryptoStream(ms, new FromBase64Transform(), CryptoStreamMode.Write))
        {
            var buffer = new char[1024];
            var binaryBuffer = new byte[1024];

            int read;
            while ((read = reader.ReadValueChunk(buffer, 0, buffer.Length)) > 0)
            {
                var length = Encoding.UTF8.GetBytes(buffer, 0, read, binaryBuffer, 0);
                cryptoStream.Write(binaryBuffer, 0, length);
            }

            // Flushes the final base64 group; without this, the last decoded bytes would be
            // missing from ms.
            cryptoStream.FlushFinalBlock();

            if (ms.Length > int.MaxValue)
            {
                throw new InvalidOperationException("Value is larger than maximum size of an Array.");
            }

            // GetBuffer returns the whole internal buffer, which can be longer than the data, so
            // only ms.Length bytes are copied.
            var destinationArray = new byte[ms.Length];
            ms.Position = 0;
            Array.Copy(ms.GetBuffer(), 0, destinationArray, 0, ms.Length);

            return destinationArray;
        }
    }

    /// <summary>
    /// Copies the current text node in chunks of up to 1024 characters, dropping any character that
    /// XmlConvert.IsXmlChar rejects. For example, a 10-character chunk containing one control
    /// character is logged and written as 9 characters; a chunk made only of invalid characters
    /// writes nothing.
    /// </summary>
    private static void ReadWriteValueInChunks(XmlReader reader, XmlWriter writer, string currentElementName)
    {
        var buffer = new char[1024];
        int bytesRead;

        while ((bytesRead = reader.ReadValueChunk(buffer, 0, buffer.Length)) > 0)
        {
            var arrayReadFrom = buffer.Take(bytesRead).Where(XmlConvert.IsXmlChar).ToArray();

            if (arrayReadFrom.Length != bytesRead)
            {
                Log.Warning(
                    "Invalid characters detected in {FieldName} (or chunk of value). (Value: {Value}, Without Invalid Characters: {WithoutInvalid})",
                    currentElementName,
                    new string(buffer), new string(arrayReadFrom));
            }

            if (arrayReadFrom.Any())
            {
                writer.WriteChars(arrayReadFrom, 0, arrayReadFrom.Length);
            }
        }
    }

    /// <summary>
    /// Puts archive bytes, save point data and attachment data back onto the model; the three steps
    /// set separate properties and each one skips whatever is absent.
    /// </summary>
    public static void ReinsertElementsIntoModel(ProjectExportModel projectExportModel,
        ExportModelLoaderResult exportModelLoaderResult)
    {
        ReinsertArchiveData(projectExportModel, exportModelLoaderResult);
        ReinsertSavePoints(projectExportModel, exportModelLoaderResult);
        ReinsertAttachments(projectExportModel, exportModelLoaderResult);
    }

    private static void ReinsertAttachments(ProjectExportModel projectExportModel,
        ExportModelLoaderResult exportModelLoaderResult)
    {
        // Returns early only when both sides are empty. Otherwise each payload goes to the
        // attachment with the same Id; payloads with no match are skipped, and SingleOrDefault
        // throws if two attachments share an Id.
        if (projectExportModel.ProjectAttachments.IsNullOrEmpty() &&
            exportModelLoaderResult.AttachmentDataById.IsNullOrEmpty())
        {
            return;
        }

        foreach (var attachmentDataFileById in exportModelLoaderResult.AttachmentDataById)
        {
            var attachment = projectExportModel.ProjectAttachments.
                SingleOrDefault(attachment => attachment.Id == attachmentDataFileById.Key);

            if (attachment != null)
            {
                attachment.Data = attachmentDataFileById.Value;

                Log.Information(
                    "Reinserting Attachment Data (Project: {ProjectName}, Attachment: {AttachmentName}, Size: {AttachmentDataLength:N0})",
                    projectExportModel.Name, attachment.FileName, attachment.Data.Length);
            }
        }


    }

    private static void ReinsertArchiveData(ProjectExportModel projectExportModel,
        ExportModelLoaderResult exportModelLoaderResult)
    {
        // Version 1 results carry no archive bytes, so ArchivedData keeps its deserialized value.
        if (exportModelLoaderResult.ArchiveData == null)
        {
            return;
        }

        projectExportModel.ArchivedData = exportModelLoaderResult.ArchiveData;

        Log.Information("Reinserting Archive Data (Project: {ProjectName}, Size: {ArchiveDataLength:N0})",
            projectExportModel.Name, projectExportModel.ArchivedData.Length);
    }

    private static void ReinsertSavePoints(ProjectExportModel projectExportModel,
        ExportModelLoaderResult exportModelLoaderResult)
    {
        // Leaves the model unchanged when it has no save point list, or when both that list and
        // the payload map are empty. Matching works as for attachments: by Id, skipping unmatched
        // payloads and throwing on duplicate Ids.
        if (projectExportModel.ProjectSavePoints?.SavePoints == null ||
            (projectExportModel.ProjectSavePoints.SavePoints.IsNullOrEmpty() &&
             exportModelLoaderResult.SavePointDataById.IsNullOrEmpty()))
        {
            return;
        }

        foreach (var savePointById in exportModelLoaderResult.SavePointDataById)
        {
            var savePoint = projectExportModel.ProjectSavePoints.SavePoints.SingleOrDefault(savePoint => savePoint.Id == savePointById.Key);

            if (savePoint != null)
            {
                savePoint.Data = savePointById.Value;

                Log.Information(
                    "Reinserting SavePoint Data (Project: {ProjectName}, SavePoint: {SavePointName}, Size: {SavePointDataLength:N0})",
                    projectExportModel.Name, savePoint.Name, savePoint.Data.Length);
            }
        }
    }

    /// <summary>
    /// Only the first chunk is examined, by comparing its first three bytes with the two marker
    /// constants. No chunks at all, or a first chunk of two bytes, throws ArgumentException; three
    /// bytes matching neither marker give None.
    /// </summary>
    public static ProjectExportEncryptionType DetermineEncryptionType(byte[][] data)
    {
        if (data.Length == 0 || data[0].Length < 3)
        {
            throw new ArgumentException("Project Data is not long enough to determine encryption type.");
        }

        if (data[0].Take(3).SequenceEqual(CommonConstants.Version1EncryptionBytes))
        {
            return ProjectExportEncryptionType.Version1Encryption;
        }

        if (data[0].Take(3).SequenceEqual(CommonConstants.Version2EncryptionBytes))
        {
            return ProjectExportEncryptionType.Version2Encryption;
        }

        return ProjectExportEncryptionType.None;
    }
}
