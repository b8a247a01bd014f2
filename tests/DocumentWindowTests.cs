/*
 * Covers documents, drawing sheets and windows. It checks a new document's empty path, main part
 * and sheets, and the order and arguments of the save and custom-property events. It also checks
 * which window becomes active after a close, the PDF export of a sheet, the refusal of a
 * zero-width sheet, and Bounds keeping a changed end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OblaLio.Api.V242;
using Xunit;

namespace Tests
{
    public class DocumentWindowTests
    {
        [Fact]
        public void DocumentHasMainPartPathSheetsAndWrapsEqual()
        {
            var document = Document.Create();
            // A document that was never saved has an empty path until SaveAs.
            Assert.Equal("", document.Path);
            Assert.NotNull(document.MainPart);
            Assert.Contains(document.MainPart, document.Parts);
            var sheet = DrawingSheet.Create(document, 0.297, 0.21);
            Assert.Equal(new[] { sheet }, document.DrawingSheets);
            Assert.Equal(0.297, sheet.Width);
            Assert.Equal(document, sheet.Document);
            // == is used rather than Assert.Same, so two wrappers of one document must compare
            // equal.
            Assert.True(document == Window.ActiveWindow.Document);
            Assert.Contains(document, Window.AllWindows.Select(w => w.Document).ToList());

            var events = new List<string>();
            // Each handler records the path and whether the file already exists. For saving it
            // also records whether Subject is this document, which shows DocumentSaving fires
            // before the first SaveAs writes the file.
            EventHandler<SaveDocumentEventArgs> saving = (sender, e) => events.Add("saving " + e.Path + " " + File.Exists(e.Path) + " " + (e.Subject == document));
            EventHandler<SaveDocumentEventArgs> saved = (sender, e) => events.Add("saved " + e.Path + " " + File.Exists(e.Path));
            EventHandler<PropertiesChangedEventArgs> properties = (sender, e) => events.Add("property " + string.Join(",", e.Names));
            Document.DocumentSaving += saving;
            Document.DocumentSaved += saved;
            Document.CustomPropertiesChanged += properties;
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".scdoc");
            document.SaveAs(path);
            document.Save();
            // Setting Client and then removing it raises one event each. The second Remove of a
            // key already gone raises none, giving exactly two property entries.
            document.CustomProperties["Client"] = "Obla";
            document.CustomProperties.Remove("Client");
            document.CustomProperties.Remove("Client");
            Document.DocumentSaving -= saving;
            Document.DocumentSaved -= saved;
            Document.CustomPropertiesChanged -= properties;
            // Made after unsubscribing, so this Save must add nothing to the list.
            document.Save();
            // Order: SaveAs (no file yet, then file), Save (file already there both times), then
            // the two property changes.
            Assert.Equal(new[] { "saving " + path + " False True", "saved " + path + " True", "saving " + path + " True True", "saved " + path + " True", "property Client", "property Client" }, events);
        }

        [Fact]
        public void ClosingAWindowReturnsToThePreviousOneAndExportsWriteFiles()
        {
            var document = Document.Create();
            var partWindow = Window.ActiveWindow;
            var sheet = DrawingSheet.Create(document, 0.297, 0.21);
            var sheetWindow = Window.Create(sheet);
            Assert.Equal(sheetWindow, Window.ActiveWindow);
            Assert.Equal(sheet, sheetWindow.Scene);

            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "-sheet");
            // The export appends ".pdf" to the path, and the file holds a "NAME " line with the
            // sheet's name.
            sheetWindow.ExportDrawingSheet(DrawingSheetWindowExportFormat.Pdf, DrawingSheetBatch.NoBatch, path);
            Assert.Contains("NAME " + sheet.Name, File.ReadAllLines(path + ".pdf"));

            // Closing the sheet window marks it deleted and makes the earlier part window active
            // again.
            sheetWindow.Close();
            Assert.True(sheetWindow.IsDeleted);
            Assert.Equal(partWindow, Window.ActiveWindow);
            // A second window opened on the main part shows that part as its scene.
            var other = Window.Create(document.MainPart, true);
            Assert.Equal(document.MainPart, other.Scene);
            other.Close();
        }

        [Fact]
        public void DrawingSheetRefusesANonPositiveWidth()
        {
            var document = Document.Create();
            // A zero width throws and must leave no sheet in the document.
            Assert.Throws<ArgumentException>(() => DrawingSheet.Create(document, 0, 0.21));
            Assert.Empty(document.DrawingSheets);
        }

        [Fact]
        public void BoundsKeepsItsEnds()
        {
            // The initializer runs after construction, so End goes from 5 to 7 while Start keeps
            // 2.
            var bounds = new Bounds<int>(2, 5) { End = 7 };
            Assert.Equal(2, bounds.Start);
            Assert.Equal(7, bounds.End);
        }
    }
}
