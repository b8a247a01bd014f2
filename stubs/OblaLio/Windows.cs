// Stand-in for the CAD application (OblaLio): its session (documents and windows), the window that
// the API's inner window wraps, and the window's plain values. Nothing is drawn: a window holds its
// scene, projection, selection and mode; exports write their files through the Exporter.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Lifetime;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Display;
using OblaLio.Api.V242.Extensibility;
using OblaLio.Api.V242.Geometry;
using OblaLio.Collections;
using OblaLio.UserInterface;
using Matrix = OblaLio.Api.V242.Geometry.Matrix;
using Point = OblaLio.Api.V242.Geometry.Point;

namespace OblaLio.UserInterface
{
    /// <summary>The running application: its documents and windows.</summary>
    public partial class Session
    {
        static Session current;

        readonly List<IDocument> documents = new List<IDocument>();
        readonly List<IInteractionWindow> windows = new List<IInteractionWindow>();

        public static Session Current => current ?? (current = new Session());

        public IList<IDocument> Documents => documents.ToArray();

        public IList<IInteractionWindow> Windows => windows.ToArray();

        /// <summary>The active window: the last opened or activated one that is still open.</summary>
        public IInteractionWindow ActiveWindow
        {
            get => windows.LastOrDefault();
            set
            {
                if (value == null || !windows.Remove(value)) return;
                windows.Add(value);
                ActiveWindowChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler ActiveWindowChanged;

        public event EventHandler<SubjectEventArgs<IInteractionWindow>> WindowOpened;

        public event EventHandler<SubjectEventArgs<IInteractionWindow>> WindowClosed;

        internal void Add(IDocument document) { documents.Add(document); }

        /// <summary>Opens a window on a part or a drawing sheet; it becomes the active window.</summary>
        public IInteractionWindow OpenWindow(DocNode scene, bool visible = true)
        {
            var window = new IInteractionWindow(scene) { IsVisible = visible };
            windows.Add(window);
            WindowOpened?.Invoke(this, new SubjectEventArgs<IInteractionWindow>(window));
            ActiveWindowChanged?.Invoke(this, EventArgs.Empty);
            return window;
        }

        /// <summary>Closes a window: the one opened before it becomes active again.</summary>
        public void CloseWindow(IInteractionWindow window)
        {
            if (!windows.Remove(window)) return;
            window.IsDeleted = true;
            WindowClosed?.Invoke(this, new SubjectEventArgs<IInteractionWindow>(window));
            ActiveWindowChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A window of the application showing a part or a drawing sheet.</summary>
    public partial class IInteractionWindow
    {
        internal IInteractionWindow(DocNode scene)
        {
            Scene = scene;
        }

        public DocNode Scene { get; }

        public IDocument Document => Scene.Document;

        public bool IsVisible { get; set; }

        public bool IsDeleted { get; internal set; }

        public Matrix Projection { get; set; } = Matrix.Identity;

        public InteractionMode InteractionMode { get; set; } = InteractionMode.Solid;

        /// <summary>The selected objects, as subjects.</summary>
        public List<IEvaluation> Selection { get; } = new List<IEvaluation>();

        /// <summary>The part whose content the user edits: the scene unless a component's content is active.</summary>
        public IEvaluation ActivePart { get; set; }

        public event EventHandler SelectionChanged;

        internal void RaiseSelectionChanged() { SelectionChanged?.Invoke(this, EventArgs.Empty); }

        /// <summary>Writes the scene to a file in the given format.</summary>
        public void Export(string format, string path) { Exporter.Write(Scene, format, path); }
    }

    /// <summary>Reads the images that a window writes.</summary>
    public static class ImageHelper
    {
        public static Image FromStream(Stream stream)
        {
            return stream == null ? null : Image.FromStream(stream);
        }
    }
}

namespace OblaLio.Api.V22.Functionality
{
    /// <summary>The API's inner wrapper of an application window.</summary>
    public class IWindow : MarshalByRefObject, IKeepAliveObject
    {
        static readonly Dictionary<IInteractionWindow, IWindow> wrappers = new Dictionary<IInteractionWindow, IWindow>();

        readonly IInteractionWindow subject;
        readonly EventSource<ActiveToolChangedEventArgs> activeToolChanged = new EventSource<ActiveToolChangedEventArgs>();
        readonly EventSource<ValueChangedEventArgs<InteractionMode>> interactionModeChanged = new EventSource<ValueChangedEventArgs<InteractionMode>>();
        readonly EventSource<EventArgs> selectionChanged = new EventSource<EventArgs>();
        readonly EventSource<EventArgs> preselectionChanged = new EventSource<EventArgs>();

        IWindow(IInteractionWindow subject)
        {
            this.subject = subject;
            subject.SelectionChanged += (sender, e) => selectionChanged.Raise(Window.Wrap(subject), e);
        }

        public static IWindow Wrap(IInteractionWindow subject)
        {
            if (subject == null) return null;
            lock (wrappers)
            {
                if (!wrappers.TryGetValue(subject, out var wrapper)) wrappers[subject] = wrapper = new IWindow(subject);
                return wrapper;
            }
        }

        public static IInteractionWindow Unwrap(string argName, IWindow wrapper) { return wrapper?.subject; }

        Window Self => Window.Wrap(subject);

        public ILease LifetimeLease => null;

        public WindowSplit Split { get; set; }

        public bool IsVisible
        {
            get => subject.IsVisible;
            set => subject.IsVisible = value;
        }

        public bool AllowDragDrop { get; set; } = true;

        public bool IsViewProjectionLocked { get; set; }

        public Document Document => Document.Wrap(subject.Document);

        public SelectionFilterType SelectionFilter { get; set; } = SelectionFilterType.Smart;

        public Window Copy() { return Window.Wrap(Session.Current.OpenWindow(subject.Scene, subject.IsVisible)); }

        public void ZoomExtents() { }

        public void ZoomSelection() { }

        public Matrix HomeProjection { get; set; } = Matrix.Identity;

        public Matrix Projection => subject.Projection;

        public void SetProjection(Matrix projection, bool zoomExtents, bool animate)
        {
            if (!IsViewProjectionLocked) subject.Projection = projection;
        }

        public void SetProjection(ViewProjection projection, bool isSmooth, bool onlyForFile)
        {
            SetProjection(ViewProjections.GetMatrix(projection), false, isSmooth);
        }

        /// <summary>Looks at the plane of the frame, its X direction to the right.</summary>
        public void SetProjection(Frame viewPlane, double viewSize)
        {
            Argument.LengthIsPositive("viewSize", viewSize);
            SetProjection(Matrix.CreateMapping(viewPlane).Inverse, false, false);
        }

        public DocObject Scene => DocObject.Wrap(subject.Scene);

        public Box SceneBox => Box.Empty;

        public Camera Camera { get; } = new Camera();

        public bool TransformCamera(Matrix transform, bool addUndo)
        {
            subject.Projection = transform * subject.Projection;
            return true;
        }

        public Frame GetCameraFrame() { return subject.Projection.Inverse * Frame.World; }

        public Layer ActiveLayer { get; set; }

        public void DeleteLayers(string name) { subject.Document.Layers.RemoveAll(l => l.Name == name && l != subject.Document.Layers[0]); }

        /// <summary>A blank image of the window's size (nothing is rendered).</summary>
        public Stream CreateBitmap(Size size, bool showGrid, bool showDrawingMatte, Matrix? projection, bool transparentBackground)
        {
            var stream = new MemoryStream();
            using (var bitmap = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height)))
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;
            return stream;
        }

        public void Export(WindowExportFormat format, string path, ExportOptions options) { subject.Export(format.ToString(), path); }

        public void ExportPart(PartWindowExportFormat format, string path) { subject.Export(format.ToString(), path); }

        public void ExportDrawingSheet(DrawingSheetWindowExportFormat format, DrawingSheetBatch batch, string path) { subject.Export(format.ToString(), path); }

        public ICollection<Group> Groups { get; } = new List<Group>();

        public ICollection<Group> SelectedGroups { get; set; } = new Group[0];

        public void SetTool(Tool tool) { SetTool(tool, ToolOperation.Default); }

        public void SetTool(Tool tool, ToolOperation operation)
        {
            var previous = ActiveTool;
            ActiveTool = tool;
            activeToolChanged.Raise(Self, new ActiveToolChangedEventArgs(previous, tool));
        }

        public Tool ActiveTool { get; private set; }

        public InteractionContext SceneContext => new InteractionContext(subject, subject.Scene);

        public InteractionContext ActiveContext => new InteractionContext(subject, subject.ActivePart ?? subject.Scene);

        public InteractionContext GetContext(IDocObject sceneSpaceRoot) { return new InteractionContext(subject, DocObjectGeneral.Unwrap("sceneSpaceRoot", sceneSpaceRoot)); }

        public InteractionMode InteractionMode
        {
            get => subject.InteractionMode;
            set
            {
                var old = subject.InteractionMode;
                subject.InteractionMode = value;
                if (old != value) interactionModeChanged.Raise(Self, new ValueChangedEventArgs<InteractionMode>(old, value));
            }
        }

        public Size Size { get; } = new Size(800, 600);

        public System.Drawing.Point CursorPosition => System.Drawing.Point.Empty;

        public Command Command { get; set; }

        public Graphic Rendering { get; set; }

        public void SetClipVolume(Window.ClipViewShape shape, Frame frame, double radius) { Argument.LengthIsPositive("radius", radius); }

        public void ClearClipVolume() { }

        public bool IsSketchConversionEnabled { get; set; }

        public bool ExtendConstructionLines { get; set; }

        public Units Units => subject.Document.Units;

        public void Delete() { Session.Current.CloseWindow(subject); }

        public bool IsDeleted => subject.IsDeleted;

        public void RefreshRendering() { }

        public double HorizontalFieldOfView { get; private set; } = Math.PI / 4;

        public void SetHorizontalFieldOfView(double fov, bool animate) { HorizontalFieldOfView = fov; }

        public double VerticalFieldOfView { get; private set; } = Math.PI / 4;

        public void SetVerticalFieldOfView(double fov, bool animate) { VerticalFieldOfView = fov; }

        public string FontName => "Arial";

        public double FontSize => 9;

        public void Add_SelectionChanged(EventHandlerShim<EventArgs> shim) { selectionChanged.Add(shim); }
        public void Remove_SelectionChanged(EventHandlerShim<EventArgs> shim) { selectionChanged.Remove(shim); }
        public void Add_PreselectionChanged(EventHandlerShim<EventArgs> shim) { preselectionChanged.Add(shim); }
        public void Remove_PreselectionChanged(EventHandlerShim<EventArgs> shim) { preselectionChanged.Remove(shim); }
        public void Add_ActiveToolChanged(EventHandlerShim<ActiveToolChangedEventArgs> shim) { activeToolChanged.Add(shim); }
        public void Remove_ActiveToolChanged(EventHandlerShim<ActiveToolChangedEventArgs> shim) { activeToolChanged.Remove(shim); }
        public void Add_InteractionModeChanged(EventHandlerShim<ValueChangedEventArgs<InteractionMode>> shim) { interactionModeChanged.Add(shim); }
        public void Remove_InteractionModeChanged(EventHandlerShim<ValueChangedEventArgs<InteractionMode>> shim) { interactionModeChanged.Remove(shim); }
    }
}

namespace OblaLio.Api.V242
{
    using InnerWindow = OblaLio.Api.V22.Functionality.IWindow;

    /// <summary>The static side of the API's windows.</summary>
    internal partial class WindowStatic : RemoteStatic
    {
        readonly EventSource<EventArgs> activeWindowChanged = new EventSource<EventArgs>();
        readonly EventSource<SubjectEventArgs<Window>> windowSelectionChanged = new EventSource<SubjectEventArgs<Window>>();
        readonly EventSource<SubjectEventArgs<Window>> windowPreselectionChanged = new EventSource<SubjectEventArgs<Window>>();
        readonly EventSource<SubjectEventArgs<Window>> windowOpened = new EventSource<SubjectEventArgs<Window>>();
        readonly CancelSource<SubjectEventArgs<Window>> windowCloseProposed = new CancelSource<SubjectEventArgs<Window>>();
        readonly EventSource<SubjectEventArgs<Window>> windowCloseAgreed = new EventSource<SubjectEventArgs<Window>>();
        readonly EventSource<SubjectEventArgs<Window>> windowClosed = new EventSource<SubjectEventArgs<Window>>();

        WindowStatic()
        {
            var session = Session.Current;
            session.ActiveWindowChanged += (sender, e) => activeWindowChanged.Raise(this, e);
            session.WindowOpened += (sender, e) =>
            {
                windowOpened.Raise(this, new SubjectEventArgs<Window>(Window.Wrap(e.Subject)));
                e.Subject.SelectionChanged += (s, a) => windowSelectionChanged.Raise(this, new SubjectEventArgs<Window>(Window.Wrap(e.Subject)));
            };
            session.WindowClosed += (sender, e) => windowClosed.Raise(this, new SubjectEventArgs<Window>(Window.Wrap(e.Subject)));
        }

        public Window Create(Part scene, bool visible)
        {
            Argument.ObjectIsNotNull("scene", scene);
            return Window.Wrap(Session.Current.OpenWindow(Part.Unwrap("scene", scene), visible));
        }

        public Window Create(DrawingSheet scene)
        {
            Argument.ObjectIsNotNull("scene", scene);
            return Window.Wrap(Session.Current.OpenWindow(DrawingSheet.Unwrap("scene", scene)));
        }

        public Window CreateEmbedded(Part scene, EmbeddedWindowHandler handler)
        {
            Argument.ObjectIsNotNull("handler", handler);
            return Create(scene, true);
        }

        public ICollection<Window> AllWindows => Window.Wrap(Session.Current.Windows);

        public ICollection<Window> GetWindows(Document doc) { return Window.Wrap(Session.Current.Windows.Where(w => w.Document == Document.Unwrap("doc", doc)).ToArray()); }

        public ICollection<Window> GetWindows(Part scene) { return Window.Wrap(Session.Current.Windows.Where(w => w.Scene == Part.Unwrap("scene", scene)).ToArray()); }

        public ICollection<Window> GetWindows(DrawingSheet scene) { return Window.Wrap(Session.Current.Windows.Where(w => w.Scene == DrawingSheet.Unwrap("scene", scene)).ToArray()); }

        public Window ActiveWindow
        {
            get => Window.Wrap(Session.Current.ActiveWindow);
            set => Session.Current.ActiveWindow = Window.Unwrap("value", value);
        }

        public void Add_ActiveWindowChanged(EventHandlerShim<EventArgs> shim) { activeWindowChanged.Add(shim); }
        public void Remove_ActiveWindowChanged(EventHandlerShim<EventArgs> shim) { activeWindowChanged.Remove(shim); }
        public void Add_WindowSelectionChanged(EventHandlerShim<SubjectEventArgs<Window>> shim) { windowSelectionChanged.Add(shim); }
        public void Remove_WindowSelectionChanged(EventHandlerShim<SubjectEventArgs<Window>> shim) { windowSelectionChanged.Remove(shim); }
        public void Add_WindowPreselectionChanged(EventHandlerShim<SubjectEventArgs<Window>> shim) { windowPreselectionChanged.Add(shim); }
        public void Remove_WindowPreselectionChanged(EventHandlerShim<SubjectEventArgs<Window>> shim) { windowPreselectionChanged.Remove(shim); }
        public void Add_WindowOpened(EventHandlerShim<SubjectEventArgs<Window>> shim) { windowOpened.Add(shim); }
        public void Remove_WindowOpened(EventHandlerShim<SubjectEventArgs<Window>> shim) { windowOpened.Remove(shim); }
        public void Add_WindowCloseProposed(CancelHandlerShim<SubjectEventArgs<Window>> shim) { windowCloseProposed.Add(shim); }
        public void Remove_WindowCloseProposed(CancelHandlerShim<SubjectEventArgs<Window>> shim) { windowCloseProposed.Remove(shim); }
        public void Add_WindowCloseAgreed(EventHandlerShim<SubjectEventArgs<Window>> shim) { windowCloseAgreed.Add(shim); }
        public void Remove_WindowCloseAgreed(EventHandlerShim<SubjectEventArgs<Window>> shim) { windowCloseAgreed.Remove(shim); }
        public void Add_WindowClosed(EventHandlerShim<SubjectEventArgs<Window>> shim) { windowClosed.Add(shim); }
        public void Remove_WindowClosed(EventHandlerShim<SubjectEventArgs<Window>> shim) { windowClosed.Remove(shim); }
    }

    /// <summary>What the user works in within a window: its selection and active part.</summary>
    public partial class InteractionContext
    {
        readonly IInteractionWindow window;
        readonly IEvaluation root;

        internal InteractionContext(IInteractionWindow window, IEvaluation root)
        {
            this.window = window;
            this.root = root;
        }

        public Window Window => Window.Wrap(window);

        /// <summary>The part being edited; on a drawing sheet, its document's main part.</summary>
        public IPart ActivePart => root is PartNode || root is PartOccurrence ? (IPart)DocObjectGeneral.Wrap(root) : Part.Wrap(window.Document.MainPart);

        public ICollection<IDocObject> Selection
        {
            get => window.Selection.Select(DocObjectGeneral.Wrap).ToArray();
            set
            {
                window.Selection.Clear();
                window.Selection.AddRange(DocObjectGeneral.Unwrap("value", value ?? new IDocObject[0]));
                window.RaiseSelectionChanged();
            }
        }

        public ICollection<T> GetSelection<T>() where T : class, IDocObject { return Selection.OfType<T>().ToArray(); }
    }

    public enum InteractionMode
    {
        Sketch,
        Section,
        Solid
    }

    public enum ViewProjection
    {
        Front,
        Back,
        Top,
        Bottom,
        Left,
        Right,
        Isometric,
        Trimetric
    }

    internal static class ViewProjections
    {
        /// <summary>The projection that looks at the scene from the given side.</summary>
        internal static Matrix GetMatrix(ViewProjection projection)
        {
            switch (projection)
            {
                case ViewProjection.Top: return Matrix.Identity;
                case ViewProjection.Bottom: return Matrix.CreateRotation(Point.Origin, Direction.DirX, Math.PI);
                case ViewProjection.Front: return Matrix.CreateRotation(Point.Origin, Direction.DirX, -Math.PI / 2);
                case ViewProjection.Back: return Matrix.CreateRotation(Point.Origin, Direction.DirZ, Math.PI) * Matrix.CreateRotation(Point.Origin, Direction.DirX, -Math.PI / 2);
                case ViewProjection.Left: return Matrix.CreateRotation(Point.Origin, Direction.DirY, Math.PI / 2) * Matrix.CreateRotation(Point.Origin, Direction.DirX, -Math.PI / 2);
                case ViewProjection.Right: return Matrix.CreateRotation(Point.Origin, Direction.DirY, -Math.PI / 2) * Matrix.CreateRotation(Point.Origin, Direction.DirX, -Math.PI / 2);
                default: return Matrix.CreateRotation(Point.Origin, Direction.DirX, -Math.PI / 3) * Matrix.CreateRotation(Point.Origin, Direction.DirZ, -Math.PI / 4);
            }
        }
    }

    public enum WindowSplit
    {
        None,
        Horizontal,
        Vertical,
        Quad
    }

    public enum SelectionFilterType
    {
        Smart,
        Faces,
        Edges,
        Vertices,
        Bodies
    }

    public enum ToolOperation
    {
        Default,
        KeepCurrent
    }

    /// <summary>The camera of a window.</summary>
    public class Camera
    {
        public double FieldOfView { get; set; } = Math.PI / 4;
    }

    /// <summary>A group of objects shown in a window.</summary>
    public partial class Group
    {
        public string Name { get; set; }
    }

    /// <summary>An interactive tool of a window.</summary>
    public abstract class Tool
    {
        public Window Window { get; private set; }

        internal void Initialize(Window window) { Window = window; }
    }

    public class ActiveToolChangedEventArgs : EventArgs
    {
        public ActiveToolChangedEventArgs(Tool oldTool, Tool newTool)
        {
            OldTool = oldTool;
            NewTool = newTool;
        }

        public Tool OldTool { get; }

        public Tool NewTool { get; }
    }

    /// <summary>Hosts a window in a control of the caller's.</summary>
    public abstract class EmbeddedWindowHandler
    {
    }

    public enum WindowExportFormat
    {
        Dxf,
        Pdf,
        Step,
        Iges,
        Stl,
        DisplayView
    }

    public enum PartWindowExportFormat
    {
        Step,
        Iges,
        Stl
    }

    public enum DrawingSheetWindowExportFormat
    {
        Pdf,
        Dxf
    }

    public enum DrawingSheetBatch
    {
        NoBatch,
        AllSheets
    }

    /// <summary>Options of the window exports.</summary>
    public partial class ExportOptions
    {
        ExportOptions()
        {
        }

        public static ExportOptions Create() { return new ExportOptions(); }
    }
}

namespace OblaLio.Api.V242.Display
{
    /// <summary>What a window draws over its scene.</summary>
    public class Graphic
    {
    }
}
