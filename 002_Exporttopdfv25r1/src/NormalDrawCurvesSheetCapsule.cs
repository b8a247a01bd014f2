/*
 * Exports a DXF outline of the active unfolded part, seen from the top view. OnExecute copies
 * every body of the part and its components and unites the copies to find the face with the
 * largest area. It turns that face's edges into design curves, expressed in the frame of the
 * longest edge when that edge is a circle. The original bodies are then deleted so only the curves
 * remain, and the window is exported to the file picked in PromptForData. The finally block
 * deletes the curves and recreates each body in its recorded part, with its name and colour.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using System.Drawing;

using OblaLio.Api.V242;
using OblaLio.Api.V242.Extensibility;
using OblaLio.Api.V242.Geometry;
using OblaLio.Api.V242.Modeler;
using OblaLio.Api.V242.Examples.Properties;





namespace OblaLio.Api.V242.Examples
{
    internal class NormalDrawCurvesSheetCapsule : CommandCapsule
    {
        public const string CommandName = "Export_v25r1.NormalDrawCurvesSheet";
        public NormalDrawCurvesSheetCapsule(): base(CommandName, Resources.NormalDrawCurvesSheetText, Resources.NormalCopyEdge, Resources.NormalDrawCurvesSheetHint)
        {
        }

        //  This is called in the OblaLio idle loop and other times when the command's status needs to be refreshed
        protected override void OnUpdate( Command command )
        {
            // The command is enabled only for an unfolded active part. ActivePartType reports
            // Rigid when no window is open, which keeps the command off.
            command.IsEnabled = ActivePartType == PartType.Unfolded;
        }

        //  This is called when a user executes the command
        protected override void OnExecute( Command command, ExecutionContext context, Rectangle buttonRect )
        {
            
            Window window = Window.ActiveWindow;
            Document cadDoc = Window.ActiveWindow.Document;
            Part assemblyParts = cadDoc.MainPart;
            IPart part = Window.ActiveWindow.ActiveContext.ActivePart;

            bool vertRotation = false;

            DesignBody rebuiltBody = null;
            List<IDesignBody> allBodies = new List<IDesignBody>();
            // Fills allBodies depth-first with the bodies of the active master and of every nested
            // component.
            GatherBodies(part.Master, allBodies);

            List<Body> bodiesList = new List<Body>();
            foreach (IDesignBody desBody in allBodies)
            {
                Body shape = desBody.Master.Shape;
                // The union works on copies, so the model's own bodies are not changed by it.
                Body copyBody = shape.Copy();
                bodiesList.Add(copyBody);

            }
            List<Body> otherBodies = new List<Body>();
            // The part must hold at least one body, because the first copy becomes the union
            // target and every other copy is merged into it.
            Body completeBody = bodiesList[0];
            foreach (Body bod in bodiesList)
            {
                if (bod == completeBody) continue;
                otherBodies.Add(bod);
            }
            completeBody.Unite(otherBodies);
            var faces = completeBody.Faces;

            // The largest face by area becomes the outline. The strict comparison means that among
            // equally large faces, the first one found wins.
            double maxFaceArea = 0.0;
            Face faceToSketch = null;
            foreach (Face currentFace in faces)
            {
                if (currentFace.Area > maxFaceArea)
                {
                    faceToSketch = currentFace;
                    maxFaceArea = currentFace.Area;
                }
            }


            var faceEdges = faceToSketch.Edges;

            List<IDesignCurve> edgeCurveList = new List<IDesignCurve>();
            List<IDesignCurve> copiedCurves = new List<IDesignCurve>();

            foreach (Edge edge in faceEdges)
            {
                // Each edge of that face becomes a design curve in the active part. These
                // temporary curves are deleted once their copies exist.
                IDesignCurve crv = DesignCurve.Create(part, edge);
                edgeCurveList.Add(crv);
            }

            // The longest edge sets the reference frame. Only when it is a circle is the world
            // frame replaced by that circle's frame.
            double maxCurveLength = 0.0;
            IDesignCurve maxCurve = null;
            foreach (IDesignCurve crv in edgeCurveList)
            {
                double currentLength = crv.Shape.Length;
                if (currentLength > maxCurveLength)
                {
                    maxCurveLength = currentLength;
                    maxCurve = crv;
                }
            }

            Frame frame = Frame.World;

            if(maxCurve.Shape.Geometry.GetType() == typeof(Circle))
            {
                Circle circle = maxCurve.Shape.GetGeometry<Circle>();
                frame = circle.Frame;
            }
           
            
            

            foreach (DesignCurve crv in edgeCurveList)
            {
                if (crv.Shape.Geometry.GetType() != typeof(Circle))    
                {
                    // Applying the inverse of the frame mapping expresses the curve relative to
                    // that frame; with Frame.World the transform is the identity. The copy is made
                    // from the moved shape.
                    crv.Transform(Matrix.CreateMapping(frame).Inverse);
                    IDesignCurve crvCopy = DesignCurve.Create(part, crv.Shape);   
                    copiedCurves.Add(crvCopy);
 
                }
                // A circle is rebuilt at the world origin with the same radius and then translated
                // to the origin of its transformed frame. Its axis therefore follows the world
                // frame rather than the original circle's axis.
                if (crv.Shape.Geometry.GetType() == typeof(Circle))
                {
                    crv.Transform(Matrix.CreateMapping(frame).Inverse);
                    double crvRadius = crv.Shape.GetGeometry<Circle>().Radius;
                    Frame frameCircle = crv.Shape.GetGeometry<Circle>().Frame;
                    Circle circle = Circle.Create(Frame.World, crvRadius);
                    ITrimmedCurve trimCurve = CurveSegment.Create(circle);
                    IDesignCurve crvCircle = DesignCurve.Create(part, trimCurve);
                    var translationMatrix = Matrix.CreateTranslation(Vector.Create(frameCircle.Origin.X, frameCircle.Origin.Y, frameCircle.Origin.Z));
                    crvCircle.Transform(translationMatrix);
                    copiedCurves.Add(crvCircle);
                }


            }

            foreach (DesignCurve crv in edgeCurveList)
            {
                crv.Delete();
            }


            // These are new copies of each body, kept apart from the ones merged in the union. The
            // copied Body is the key in all three maps.
            Dictionary<Body, string> bodyNames = new Dictionary<Body, string>();
            // each body goes back into its own part, with its own colour
            Dictionary<Body, Part> bodyParts = new Dictionary<Body, Part>();
            Dictionary<Body, Color?> bodyColors = new Dictionary<Body, Color?>();

            foreach (IDesignBody desBody in allBodies)
            {
                Body shape = desBody.Master.Shape.Copy();
                string name = desBody.Name;
                bodyNames.Add(shape, name);
                bodyParts.Add(shape, desBody.Master.GetAncestor<Part>());
                bodyColors.Add(shape, desBody.Master.GetColor(null));
            }

            //Delete Bodies
            foreach (IDesignBody desBody in allBodies) 
            {
                // Deleting the masters removes the solids from the model, so the export shows only
                // the curves.
                desBody.Master.Delete();
            }

            try
            {
                var activeProj = Window.ActiveWindow.Projection;
                Window.ActiveWindow.SetProjection(ViewProjection.Top, true, true);

                // Export data already held in context.Data is reused. Otherwise the user is asked,
                // and the answer is stored back there as a string.
                ExportData data = CommandData<ExportData>.FromString(context.Data);
                if (data == null)
                {
                    data = PromptForData();
                    context.Data = data.ToString();
                }

                // A cancelled dialog leaves FileName null, so nothing is exported, yet the finally
                // block still restores the bodies.
                if (!string.IsNullOrEmpty(data.FileName))
                    Window.ActiveWindow.Export(data.Format, data.FileName);
            }
            finally // the bodies come back even when the export fails
            {
                foreach (IDesignCurve deletecrv in copiedCurves)
                {
                    deletecrv.Delete();
                }

                foreach (KeyValuePair<Body, string> entry in bodyNames)
                {
                    // Each stored copy becomes a design body in its recorded part under its
                    // recorded name. Its recorded colour, which may be null, is then applied.
                    rebuiltBody = DesignBody.Create(bodyParts[entry.Key], entry.Value, entry.Key);
                    rebuiltBody.SetColor(null, bodyColors[entry.Key]);
                }
            }
        }

        /// <summary>
        /// Adds the part's own bodies, then recurses into the content of each component, flattening
        /// nested assemblies into one list.
        /// </summary>
        static void GatherBodies(IPart part, List<IDesignBody> allBodies)
        {
            allBodies.AddRange(part.Bodies);
            foreach (IComponent inst in part.Components)
                GatherBodies(inst.Content, allBodies);
        }
        /// <summary>
        /// Returns the selected design faces of the active context, or an empty array when no
        /// window is open.
        /// </summary>
        static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }
        }

        static PartType ActivePartType
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.ActivePart.Type;
                return PartType.Rigid;
            }
        }

        //  private methods
        static ExportData PromptForData()
        {
            
            // The dialog filter is built from every WindowExportFormat that GetFilter knows, with
            // a parallel formats list. FilterIndex is 1-based, so with only Dxf listed, index 1
            // picks formats[0].
            WindowExportFormat format = WindowExportFormat.DisplayView;
            string fileName = null;
            // The dialog runs through AddIn.ExecuteWindowsFormsCode and writes into the captured
            // locals. A cancel returns early and leaves fileName null.
            AddIn.ExecuteWindowsFormsCode(delegate ()
            {
                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    List<WindowExportFormat> formats = new List<WindowExportFormat>();
                    string filter = string.Empty;
                    foreach (WindowExportFormat exportFormat in Enum.GetValues(typeof(WindowExportFormat)))
                    {
                        string strFilter = GetFilter(exportFormat);
                        if (!string.IsNullOrEmpty(strFilter))
                        {
                            filter += strFilter + "|";
                            formats.Add(exportFormat);
                        }
                    }
                    // The trailing separator is removed, so the filter is a clean run of
                    // description|pattern pairs.
                    filter = filter.TrimEnd('|');
                    dlg.Filter = filter;
                    if (dlg.ShowDialog(Application.MainWindow) != DialogResult.OK)
                        return;
                    format = formats[dlg.FilterIndex - 1];
                    fileName = dlg.FileName;
                }
            });

            return new ExportData(format, fileName);
        }
        /// <summary>
        /// Only DXF has a filter, so it is the only format the dialog offers.
        /// </summary>
        static string GetFilter(WindowExportFormat format)
        {
            switch (format)
            {
                case WindowExportFormat.Dxf:
                    return "AutoCAD DXF files (*.dxf)|*.dxf";
                default:
                    return null;
            }
        }
    }
}
