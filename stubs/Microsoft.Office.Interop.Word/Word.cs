// Stand-in for Microsoft.Office.Interop.Word: Word automation is a host program that is not here.
// Starting Word fails as on a machine without it; the other members exist for the callers' code only.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        /// <summary>
        /// Unlike the real interop, which starts Word, this constructor always throws, even on a
        /// machine where Word is installed.
        /// </summary>
        public Application()
        {
            // As on a machine without Word: the COM class is not registered.
            throw new COMException("Microsoft Word is not installed.", unchecked((int)0x80040154));
        }

        public bool Visible { get; set; }
        /// <summary>
        /// Selection and Documents are never assigned in this stub, so they read as null, while
        /// Word returns live objects.
        /// </summary>
        public Selection Selection { get; private set; }
        public Documents Documents { get; private set; }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
        public void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null) { }
    }

    public class Documents
    {
        /// <summary>
        /// Returns null here, while Word creates a new document and returns it.
        /// </summary>
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible) { return null; }

        /// <summary>
        /// Opens nothing and returns null, while Word returns the opened document.
        /// </summary>
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform) { return null; }

        public Document Open(object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog) { return null; }
    }

    public class _Document
    {
        public bool Saved { get; set; }
        public MailMerge MailMerge { get; private set; }
        public Tables Tables { get; private set; }

        public void Select() { }
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
        public void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null) { }
    }

    public class Document : _Document
    {
    }

    public class Selection
    {
        public ParagraphFormat ParagraphFormat { get; private set; }
        public Paragraphs Paragraphs { get; private set; }
        public Font Font { get; private set; }
        public Range Range { get; private set; }
        public Hyperlinks Hyperlinks { get; private set; }
        public InlineShapes InlineShapes { get; private set; }

        /// <summary>
        /// TypeText and TypeParagraph do nothing here, while Word inserts the text or a paragraph
        /// mark at the selection.
        /// </summary>
        public void TypeText(string Text) { }
        public void TypeParagraph() { }
    }

    public class ParagraphFormat
    {
        public WdParagraphAlignment Alignment { get; set; }
    }

    public class Paragraphs
    {
        public WdParagraphAlignment Alignment { get; set; }
    }

    public class Font
    {
        public WdUnderline Underline { get; set; }
        public int Bold { get; set; }
        public string Name { get; set; }
        public WdColor Color { get; set; }
        public float Size { get; set; }
    }

    public class Range
    {
        public void InsertAfter(string Text) { }
    }

    public class Hyperlinks
    {
        public object Add(object Anchor, ref object Address, ref object SubAddress, ref object ScreenTip, ref object TextToDisplay, ref object Target) { return null; }
    }

    public class InlineShapes
    {
        public object AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range) { return null; }
    }

    public class Tables
    {
        /// <summary>
        /// Always null here, while Word returns the table at that 1-based index.
        /// </summary>
        public Table this[int Index] { get { return null; } }
    }

    public class Table
    {
        /// <summary>
        /// Always null, while Word returns the cell at that row and column.
        /// </summary>
        public Cell Cell(int Row, int Column) { return null; }
    }

    public class Cell
    {
        public Range Range { get; private set; }
    }

    public class MailMerge
    {
        public MailMergeFields Fields { get; private set; }
        public WdMailMergeMainDocType MainDocumentType { get; set; }
        public WdMailMergeDestination Destination { get; set; }
        public string MailSubject { get; set; }
        public string MailAddressFieldName { get; set; }

        public void OpenDataSource(string Name, ref object Format, ref object ConfirmConversions, ref object ReadOnly,
            ref object LinkToSource, ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate,
            ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Connection,
            ref object SQLStatement, ref object SQLStatement1, ref object OpenExclusive, ref object SubType) { }

        /// <summary>
        /// Runs no merge in this stub, while Word performs the mail merge.
        /// </summary>
        public void Execute(ref object Pause) { }
    }

    public class MailMergeFields
    {
        public object Add(Range Range, string Name) { return null; }
    }

    /// <summary>
    /// Holds only three of Word's alignments; Word also has justify and others.
    /// </summary>
    public enum WdParagraphAlignment
    {
        wdAlignParagraphLeft = 0,
        wdAlignParagraphCenter = 1,
        wdAlignParagraphRight = 2
    }

    public enum WdSaveOptions
    {
        wdDoNotSaveChanges = 0
    }

    public enum WdUnderline
    {
        wdUnderlineNone = 0,
        wdUnderlineSingle = 1
    }

    public enum WdColor
    {
        wdColorBlack = 0
    }

    public enum WdMailMergeMainDocType
    {
        wdEMail = 4
    }

    public enum WdMailMergeDestination
    {
        wdSendToEmail = 2
    }
}
