/*
 * Exports an outline of one selected face as a flat drawing. ExportData holds the export format
 * and file name and is stored in the command's context data as text, so a recorded run can reuse
 * it without prompting. On execute, the face's edges become design curves in the main part, mapped
 * into the frame of the longest edge when that edge is a circle. The owning body is copied and
 * deleted, and the window is exported from the top view. A finally block then deletes the curves,
 * rebuilds the body with its name and color in its original part, and restores the view.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Extensibility;
using OblaLio.Api.V242.Modeler;
using OblaLio.Api.V242.Geometry;
using System.Drawing;
using OblaLio.Api.V242.Examples.Properties;
using System.IO;

#endregion

namespace OblaLio.Api.V242.Examples
{
    /// <summary>
    /// Serialized to and from ExecutionContext.Data through the CommandData base, with the file
    /// name under the XML element "File" and the format under "Format".
    /// </summary>
    public class ExportData : CommandData<ExportData>
    {
        public ExportData(WindowExportFormat format, string fileName)
        {
            Format = format;
            FileName = fileName;
        }

        protected ExportData()
        {
        }

        [System.Xml.Serialization.XmlElement(ElementName = "File")]
        public string FileName
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Format")]
        public WindowExportFormat Format
        {
            get;
            set;
        }
    }

    internal class NormalDrawCurvesCapsule : CommandCapsule
    {
        // This is the unique identifier of the command.  The ribbon and the add-ins page refer to this identifier
        public const string CommandName = "Export_v25r1.NormalDrawCurves";
        #region Constructor

        public NormalDrawCurvesCapsule()
            : base(CommandName,
             Resources.NormalDrawCurvesText,
             Resources.NormalCopyEdge,
             Resources.NormalDrawCurvesHint)
        {
  
        }
        #endregion
        #region Event Implementation


        /// <summary>
        /// SelectedFace returns an empty array when there is no window, so the command is disabled
        /// then and also for zero or several faces.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            //the command should only be enabled if only one face is selected
            command.IsEnabled = SelectedFace.Count == 1;
        }


        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {

            Window window = Window.ActiveWindow;
            Document doc = Window.ActiveWindow.Document;
            Part mainPart = doc.MainPart;
            Boolean isDesign = false;
            DesignBody rebuiltBody = null;

            ICollection<IDocObject> theSelection = window.ActiveContext.Selection;
            List<IDocObject> selectionList = new System.Collections.Generic.List<IDocObject>();
            foreach (var s in theSelection)
            {
                selectionList.Add(s);
            }
            // The first selected object is taken as the face. The enable check counts exactly one
            // selected design face.
            var face = selectionList[0] as IDesignFace;
            var theBody = face.GetAncestor<IDesignBody>();
            var theComponent = theBody.GetAncestor<IComponent>();
            // The color is read before the body is deleted, so the rebuilt body can get it back at
            // the end.
            var theColor = theBody.Master.GetColor(null);


            //getting the edges of the face
            ICollection<IDesignEdge> faceEdges = face.Edges;
            //creating new curves on top of the edges


            List<IDesignCurve> edgeCurveList = new List<IDesignCurve>();
            List<IDesignCurve> curveList = new List<IDesignCurve>();
            foreach (var edge in faceEdges)
            {

                // One design curve is created in the main part for each edge of the face, copying
                // the edge's shape.
                var curve = DesignCurve.Create(mainPart, edge.Shape);
                edgeCurveList.Add(curve);
            }

            double maxLength = 0;
            IDesignCurve biggest = null;



            // The strict ">" keeps the first of several equally long edges as the biggest.
            foreach (var curve in edgeCurveList)
            {
                double currentLength = curve.Shape.Length;
                if (currentLength > maxLength)
                {
                    maxLength = currentLength;
                    biggest = curve;
                }
            }


            var frame = Frame.World;
            //if the longest curve is a circle, then change the frame and normal to fit the circle
            if (biggest.Shape.Geometry.GetType() == typeof(Circle))
            {
                Circle circle = biggest.Shape.GetGeometry<Circle>();
                frame = circle.Frame;

            }


            foreach (var curve in edgeCurveList)
            {
                if (curve.Shape.Geometry.GetType() != typeof(Circle))
                {
                    curve.Transform(Matrix.CreateMapping(frame).Inverse);
                    var curveCopy = DesignCurve.Create(mainPart, curve.Shape);
                    curveList.Add(curveCopy);
                    // makes the original curves normal to the part normal

                }
                // A circle is rebuilt in world XY with the same radius and then moved to its
                // mapped centre. For example, radius 5 at (20,0,0) becomes a radius-5 circle about
                // the origin, translated by (20,0,0).
                if (curve.Shape.Geometry.GetType() == typeof(Circle))
                {
                    curve.Transform(Matrix.CreateMapping(frame).Inverse);
                    var radius = curve.Shape.GetGeometry<Circle>().Radius;
                    var circleFrame = curve.Shape.GetGeometry<Circle>().Frame;
                    var circle = Circle.Create(Frame.World, radius);
                    var trimmedCurve = CurveSegment.Create(circle);
                    var curveCopy = DesignCurve.Create(mainPart, trimmedCurve);
                    curveCopy.Transform(Matrix.CreateTranslation(Vector.Create(circleFrame.Origin.X, circleFrame.Origin.Y, circleFrame.Origin.Z)));

                    curveList.Add(curveCopy);
                }

            }

            // delete the original curves as we have made copies
            foreach (var curve in edgeCurveList)
            {
                // The mapped edge curves are deleted, so only the copies in curveList remain to be
                // shown in the export.
                curve.Delete();
            }


            // The body's shape, name and owner are captured before it is deleted. isDesign is true
            // when the body lies in no component, and the deletion leaves only the curves in view.
            var myBodyCopy = theBody.Master.Shape.Copy();
            var theBodyName = theBody.Name;
            if (theBody.GetAncestor<IComponent>() == null)
            {
                isDesign = true;
            }
            theBody.Delete();

            // The current projection is saved here and set back in the finally block after the
            // export.
            Matrix previousView = Window.ActiveWindow.Projection;
            try
            {
                Window.ActiveWindow.SetProjection(ViewProjection.Top, isSmooth: true, onlyForFile: true);
                // Recorded context data is reused. Otherwise the user is prompted, and the answer
                // is stored in context.Data for replay.
                ExportData data = CommandData<ExportData>.FromString(context.Data);
                if (data == null)
                {
                    data = PromptForData();
                    context.Data = data.ToString();
                }

                // A cancelled dialog leaves FileName null, so nothing is exported, but the finally
                // block still restores the body and the view.
                if (!string.IsNullOrEmpty(data.FileName))
                    Window.ActiveWindow.Export(data.Format, data.FileName );
            }
            finally // the body comes back even when the export fails
            {
                foreach (var curve in curveList)
                {
                    curve.Delete();
                }

                // The body is rebuilt from the copy in the component's master when it had a
                // component, and in the main part otherwise.
                if (isDesign == false)
                {
                    rebuiltBody = DesignBody.Create(theComponent.Content.Master, theBodyName, myBodyCopy);

                }

                if (isDesign == true)
                {
                    rebuiltBody = DesignBody.Create(mainPart, theBodyName, myBodyCopy);


                }
                rebuiltBody.SetColor(null, theColor);

                Window.ActiveWindow.SetProjection(previousView, true, true);
            }
        }


        #endregion
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }
        }
        /// <summary>
        /// Only formats with a filter reach the dialog, so formatList lines up with the filter
        /// order. FilterIndex is 1-based, so choosing the first filter picks formatList[0], which
        /// is Dxf. On cancel, the result is Stl with a null file name.
        /// </summary>
        private static ExportData PromptForData()
        {
            WindowExportFormat exportFormat = WindowExportFormat.Stl;
            string fileName = null;
            AddIn.ExecuteWindowsFormsCode(() =>
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    List<WindowExportFormat> formatList = new List<WindowExportFormat>();
                    string filters = string.Empty;
                    foreach (WindowExportFormat format in System.Enum.GetValues(typeof(WindowExportFormat)))
                    {
                        string filter = GetFilter(format);
                        if (!string.IsNullOrEmpty(filter))
                        {
                            filters += filter + "|";
                            formatList.Add(format);
                        }
                    }

                    filters = filters.TrimEnd('|');
                    dialog.Filter = filters;
                    if (dialog.ShowDialog(Application.MainWindow) != System.Windows.Forms.DialogResult.OK)
                        return;

                    exportFormat = formatList[dialog.FilterIndex - 1];
                    fileName = dialog.FileName;
                }
            });
            return new ExportData(exportFormat, fileName);
        }
        /// <summary>
        /// Only Dxf gets a filter string. Every other format returns null and is left out of the
        /// dialog.
        /// </summary>
        private static string GetFilter(WindowExportFormat exportFormat)
        {
            switch (exportFormat)
            {
                case WindowExportFormat.Dxf:
                    return "AutoCAD DXF files (*.dxf)|*.dxf";
            }
            return null;
        }
    }
}
