// Stands in for DevExpress.XtraRichEdit and DevExpress.XtraRichEdit.API.Native (the DevExpress
// rich-text document engine, not served), as far as the reports module's item-notes subreport calls it.
// A plain stand-in: it does not parse RTF. The document holds one section of A4 width, no shapes and no
// paragraphs, so layout changes have nothing to act on, and SaveDocument writes the RTF it was given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Undefined, PlainText, Rtf, Html, OpenXml }

    public class RichEditDocumentServer : IDisposable
    {
        public string RtfText { get; set; } = string.Empty;

        public Document Document { get; } = new Document();

        public void SaveDocument(Stream stream, DocumentFormat format)
        {
            // Only RTF is written here; the DevExpress server also saves plain text, HTML and
            // OpenXml documents.
            if (format != DocumentFormat.Rtf)
                throw new NotSupportedException("Only RTF is written by this stand-in.");
            byte[] bytes = Encoding.Default.GetBytes(RtfText ?? string.Empty);
            stream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose() { }
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    public enum ParagraphAlignment { Left, Right, Center, Justify }

    public enum ParagraphFirstLineIndent { None, Indented, Hanging }

    public class DocumentPosition
    {
        public DocumentPosition(int toInt) { ToInt = toInt; }
        public int ToInt { get; }
    }

    public class DocumentRange
    {
        public DocumentRange(DocumentPosition start, int length) { Start = start; Length = length; }
        public DocumentPosition Start { get; }
        public int Length { get; }
    }

    public class Shape
    {
        public SizeF Size { get; set; }
        public DocumentRange Range { get; set; }
    }

    public class Paragraph
    {
        public DocumentRange Range { get; set; }
        public ParagraphAlignment Alignment { get; set; }
        public ParagraphFirstLineIndent FirstLineIndentType { get; set; }
        public float FirstLineIndent { get; set; }
        public float LeftIndent { get; set; }
        public float RightIndent { get; set; }
        public float SpacingBefore { get; set; }
        public float SpacingAfter { get; set; }
    }

    public class ReadOnlyParagraphCollection : List<Paragraph> { }

    public class ParagraphCollection : IEnumerable<Paragraph>
    {
        private readonly List<Paragraph> _paragraphs = new List<Paragraph>();

        public int Count => _paragraphs.Count;
        public Paragraph this[int index] => _paragraphs[index];

        /// <summary>The paragraphs that overlap <paramref name="range"/>.</summary>
        public ReadOnlyParagraphCollection Get(DocumentRange range)
        {
            var result = new ReadOnlyParagraphCollection();
            foreach (var paragraph in _paragraphs)
            {
                int start = paragraph.Range?.Start.ToInt ?? 0;
                int end = start + (paragraph.Range?.Length ?? 0);
                if (range.Start.ToInt < end && range.Start.ToInt + range.Length > start) result.Add(paragraph);
            }
            return result;
        }

        public IEnumerator<Paragraph> GetEnumerator() => _paragraphs.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ShapeCollection : List<Shape> { }

    public class SectionMargins
    {
        public float Left { get; set; } = 300F;
        public float Right { get; set; } = 300F;
        public float Top { get; set; } = 300F;
        public float Bottom { get; set; } = 300F;
    }

    public class SectionPage
    {
        public float Width { get; set; } = 2480F;
        public float Height { get; set; } = 3508F;
        public DevExpress.Drawing.Printing.DXPaperKind PaperKind { get; set; } = DevExpress.Drawing.Printing.DXPaperKind.A4;
    }

    public class Section
    {
        public SectionMargins Margins { get; } = new SectionMargins();
        public SectionPage Page { get; } = new SectionPage();
    }

    public class Document
    {
        public ShapeCollection Shapes { get; } = new ShapeCollection();
        public List<Section> Sections { get; } = new List<Section> { new Section() };
        public ParagraphCollection Paragraphs { get; } = new ParagraphCollection();

        public DocumentRange CreateRange(DocumentPosition start, int length) => new DocumentRange(start, length);

        public void Delete(DocumentRange range)
        {
            // This removes only shapes whose Range is this very object, and no text; the
            // DevExpress Delete removes all the content the range covers.
            Shapes.RemoveAll(shape => shape.Range == range);
        }
    }
}
