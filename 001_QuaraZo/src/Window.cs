/*
 * Exposes an interactive view window to scripts by wrapping an inner window object and forwarding
 * each instance property, method and event to it. Static members (creation, window lookup, the
 * active window and window-wide events) go instead through a WindowStatic instance that is created
 * on first use and then cached. Wrap and Unwrap convert between the user-interface window and this
 * wrapper, singly or for whole collections. Equality and hashing both rest on the inner wrapper,
 * so two Window objects over the same inner window compare equal. Tools are initialized against
 * this wrapper before the inner window receives them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Remoting.Lifetime;
using OblaLio.Api.V242.Display;
using OblaLio.Collections;
using OblaLio.UserInterface;
using ScriptFoundation.Source;
using OblaLio.Api.V242.Extensibility;
using OblaLio.Api.V242.Geometry;
using InnerWindow = OblaLio.Api.V22.Functionality.IWindow;

using Point = System.Drawing.Point;

namespace OblaLio.Api.V242
{
	/// <summary>
	/// Thin facade: it holds no state of its own beyond the inner wrapper, so copying or comparing
	/// Window objects comes down to the inner object they share.
	/// </summary>
	[Serializable]
	[ScriptIntellisenseUsage((UsageFilter)5)]
	public class Window : IEquatable<Window>, IHasUnits, IDeletable, IKeepAliveWrapper, IKeepAliveObject
	{
        /// <summary>
        /// Shape of the clipping region passed to SetClipVolume, which pairs it with a frame and a
        /// radius.
        /// </summary>
        public enum ClipViewShape
        {
            Box,
            Sphere
        }
	    /// <summary>
	    /// The single object every instance member delegates to; it is set once in the constructor
	    /// and never replaced.
	    /// </summary>
	    private readonly InnerWindow innerWrapper;
		/// <summary>
		/// Backing field for Static; it stays null until the first static member is used.
		/// </summary>
		private static WindowStatic factory;
	    /// <summary>
	    /// Each add and remove builds an EventHandlerShim around the caller's delegate and passes
	    /// it to the static side, so handlers are registered there and not on this class.
	    /// </summary>
	    public static event EventHandler<EventArgs> ActiveWindowChanged { add { Static.Add_ActiveWindowChanged(new EventHandlerShim<EventArgs>(value)); } remove { Static.Remove_ActiveWindowChanged(new EventHandlerShim<EventArgs>(value)); } }
	    /// <summary>
	    /// Instance events go to the inner wrapper the same way, so a handler is tied to the one
	    /// window it was added on.
	    /// </summary>
	    public event EventHandler<EventArgs> SelectionChanged { add { InnerWrapper.Add_SelectionChanged(new EventHandlerShim<EventArgs>(value)); } remove { InnerWrapper.Remove_SelectionChanged(new EventHandlerShim<EventArgs>(value)); } }
	    public static event EventHandler<SubjectEventArgs<Window>> WindowSelectionChanged { add { Static.Add_WindowSelectionChanged(new EventHandlerShim<SubjectEventArgs<Window>>(value)); } remove { Static.Remove_WindowSelectionChanged(new EventHandlerShim<SubjectEventArgs<Window>>(value)); } }
	    public event EventHandler<EventArgs> PreselectionChanged { add { InnerWrapper.Add_PreselectionChanged(new EventHandlerShim<EventArgs>(value)); } remove { InnerWrapper.Remove_PreselectionChanged(new EventHandlerShim<EventArgs>(value)); } }
	    public static event EventHandler<SubjectEventArgs<Window>> WindowPreselectionChanged { add { Static.Add_WindowPreselectionChanged(new EventHandlerShim<SubjectEventArgs<Window>>(value)); } remove { Static.Remove_WindowPreselectionChanged(new EventHandlerShim<SubjectEventArgs<Window>>(value)); } }
	    public static event EventHandler<SubjectEventArgs<Window>> WindowOpened { add { Static.Add_WindowOpened(new EventHandlerShim<SubjectEventArgs<Window>>(value)); } remove { Static.Remove_WindowOpened(new EventHandlerShim<SubjectEventArgs<Window>>(value)); } }
	    public static event CancelHandler<SubjectEventArgs<Window>> WindowCloseProposed { add { Static.Add_WindowCloseProposed(new CancelHandlerShim<SubjectEventArgs<Window>>(value)); } remove { Static.Remove_WindowCloseProposed(new CancelHandlerShim<SubjectEventArgs<Window>>(value)); } }
	    public static event EventHandler<SubjectEventArgs<Window>> WindowCloseAgreed { add { Static.Add_WindowCloseAgreed(new EventHandlerShim<SubjectEventArgs<Window>>(value)); } remove { Static.Remove_WindowCloseAgreed(new EventHandlerShim<SubjectEventArgs<Window>>(value)); } }
	    public static event EventHandler<SubjectEventArgs<Window>> WindowClosed { add { Static.Add_WindowClosed(new EventHandlerShim<SubjectEventArgs<Window>>(value)); } remove { Static.Remove_WindowClosed(new EventHandlerShim<SubjectEventArgs<Window>>(value)); } }
        /// <summary>
        /// Private so that instances come only from Wrap or the static factory methods.
        /// </summary>
        private Window(InnerWindow innerWrapper)
        {
            this.innerWrapper = innerWrapper;
        }

		private InnerWindow InnerWrapper
		{
			get
			{
				return innerWrapper;
			}
		}

		/// <summary>
		/// Converts one user-interface window; a null result from InnerWindow.Wrap yields null, so
		/// no Window ever holds a null inner wrapper.
		/// </summary>
		internal static Window Wrap(OblaLio.UserInterface.IInteractionWindow subject)
		{
			var innerWindow = InnerWindow.Wrap(subject);
			return innerWindow != null ? new Window(innerWindow) : null;
        }

		/// <summary>
		/// Passes the single-item Wrap as the converter, so each element follows the null rule
		/// above.
		/// </summary>
		internal static ICollection<Window> Wrap(ICollection<OblaLio.UserInterface.IInteractionWindow> subjects)
		{
            return CollectionHelper.ToArray(subjects, new Converter<OblaLio.UserInterface.IInteractionWindow, Window>(Wrap));
        }

		/// <summary>
		/// The cast to ICollection lets the list overload reuse the same helper call as the
		/// collection overload.
		/// </summary>
		internal static IList<Window> Wrap(IList<OblaLio.UserInterface.IInteractionWindow> subjects)
		{
			return CollectionHelper.ToArray((ICollection<OblaLio.UserInterface.IInteractionWindow>)subjects, new Converter<OblaLio.UserInterface.IInteractionWindow, Window>(Wrap));
		}

		/// <summary>
		/// A null wrapper is passed on as a null inner window together with argName, leaving the
		/// handling of null to InnerWindow.Unwrap.
		/// </summary>
		internal static OblaLio.UserInterface.IInteractionWindow Unwrap(string argName, Window wrapper)
		{
			return InnerWindow.Unwrap(argName, wrapper == null ? null : wrapper.InnerWrapper);
		}

		internal static ICollection<OblaLio.UserInterface.IInteractionWindow> Unwrap(string argName, ICollection<Window> wrappers)
		{
			// The lambda captures argName so each element is unwrapped with the same argument
			// name.
			return CollectionHelper.ToArray(wrappers, new Converter<Window, OblaLio.UserInterface.IInteractionWindow>(wrapper => Unwrap(argName, wrapper)));
        }

		internal static IList<OblaLio.UserInterface.IInteractionWindow> Unwrap(string argName, IList<Window> wrappers)
		{
			return CollectionHelper.ToArray((ICollection<Window>)wrappers, new Converter<Window, OblaLio.UserInterface.IInteractionWindow>(wrapper => Unwrap(argName, wrapper)));
		}

		/// <summary>
		/// Compares by the wrapped window, not by Window identity, so two wrappers made by separate
		/// Wrap calls over the same inner object are equal.
		/// </summary>
		public static bool operator ==(Window a, Window b)
		{
			// Covers the same instance and also both sides being null.
			if (ReferenceEquals(a, b))
			{
				return true;
			}
			// Exactly one side is null here; returning early keeps the InnerWrapper access below
			// from reaching a null reference.
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
			{
				return false;
            }
            // Uses the == operator of the inner wrapper type for the final decision.
            return a.InnerWrapper == b.InnerWrapper;
        }

		public static bool operator !=(Window a, Window b)
		{
            return !(a == b);
        }

		public bool Equals(Window other)
		{
            return this == other;
        }

		public override bool Equals(object other)
		{
            // The as-cast turns any non-Window argument into null, which then compares unequal
            // because this is never null.
            return (this == other as Window);
        }

		/// <summary>
		/// Hashes the same inner object that equality compares, keeping equal windows together in
		/// hashed collections.
		/// </summary>
		public override int GetHashCode()
		{
            return InnerWrapper.GetHashCode();
        }

		
		private static WindowStatic Static
		{
			get
			{
				// On the first call the WindowStatic is created and stored in factory; later calls
				// return that stored instance.
				return factory ?? (factory = SingleCall.Create<WindowStatic>());
			}
		}

		
		public static Window Create(Part scene, bool visible)
		{
			return Static.Create(scene, visible);
		}

		
		public static Window Create(DrawingSheet scene)
		{
			return Static.Create(scene);
		}

		
		public static Window CreateEmbedded(Part scene, EmbeddedWindowHandler handler)
		{
			return Static.CreateEmbedded(scene, handler);
		}

		
		public WindowSplit Split
		{
			get
			{
                return InnerWrapper.Split;
			}
			set
			{
                InnerWrapper.Split = value;
			}
		}

		
		public bool IsVisible
		{
			get
			{
                return InnerWrapper.IsVisible;
			}
			set
			{
                InnerWrapper.IsVisible = value;
			}
		}

		
		public bool AllowDragDrop
		{
			get
			{
                return InnerWrapper.AllowDragDrop;
			}
			set
			{
                InnerWrapper.AllowDragDrop = value;
			}
		}
        
        
        public bool IsViewProjectionLocked
        {
            get
            {
                return InnerWrapper.IsViewProjectionLocked;
            }
            set
            {
                InnerWrapper.IsViewProjectionLocked = value;
            }
        }
		
		
		
		public static ICollection<Window> AllWindows
		{
			get
			{
				return Static.AllWindows;
			}
		}

		
		public static ICollection<Window> GetWindows(Document doc)
		{
			return Static.GetWindows(doc);
		}

		
		public static ICollection<Window> GetWindows(Part scene)
		{
			return Static.GetWindows(scene);
		}

		
		public static ICollection<Window> GetWindows(DrawingSheet scene)
		{
			return Static.GetWindows(scene);
		}

		
		public Document Document
		{
			get
			{
                return InnerWrapper.Document;
			}
		}

		public static Window ActiveWindow
		{
			get
			{
				return Static.ActiveWindow;
			}
			set
			{
				Static.ActiveWindow = value;
			}
		}

		
		public SelectionFilterType SelectionFilter
		{
			get
			{
                return InnerWrapper.SelectionFilter;
			}
			set
			{
                InnerWrapper.SelectionFilter = value;
			}
		}

		
		/// <summary>
		/// The copy comes back from the inner wrapper already typed as Window, so no Wrap call is
		/// needed here.
		/// </summary>
		public Window Copy()
		{
			return InnerWrapper.Copy();
		}
		
		
		public void ZoomExtents()
		{
            InnerWrapper.ZoomExtents();
		}

		
		public void ZoomSelection()
		{
            InnerWrapper.ZoomSelection();
		}
		
		
		public Matrix HomeProjection {
			get {
				return InnerWrapper.HomeProjection;
			}
			set{
				InnerWrapper.HomeProjection = value;
			}
		}

		
		public Matrix Projection
		{
			get
			{
				return InnerWrapper.Projection;
			}
		}

		
		/// <summary>
		/// The three SetProjection overloads differ only in how the view is described (matrix,
		/// named projection, or plane and size); each forwards its arguments unchanged.
		/// </summary>
		public void SetProjection(Matrix projection, bool zoomExtents, bool animate)
		{
            InnerWrapper.SetProjection(projection, zoomExtents, animate);
		}

		
		public void SetProjection(ViewProjection projection, bool isSmooth, bool onlyForFile)
		{
            InnerWrapper.SetProjection(projection, isSmooth, onlyForFile);
		}

		
		public void SetProjection(Frame viewPlane, double viewSize)
		{
            InnerWrapper.SetProjection(viewPlane, viewSize);
		}

		
		public DocObject Scene
		{
			get
			{
                return InnerWrapper.Scene;
			}
		}

		
		public Box SceneBox
		{
			get
			{
                return InnerWrapper.SceneBox;
			}
		}

		
		public Camera Camera
		{
			get
			{
				return InnerWrapper.Camera;
			}
		}

		
		/// <summary>
		/// addUndo defaults to true, so callers that omit it get an undo step for the camera
		/// change.
		/// </summary>
		public bool TransformCamera(Matrix transform, bool addUndo = true)
		{
			return InnerWrapper.TransformCamera(transform, addUndo);
		}

		
		public Frame GetCameraFrame()
		{
			return InnerWrapper.GetCameraFrame();
		}

		
		public Layer ActiveLayer
		{
			get
			{
                return InnerWrapper.ActiveLayer;
			}
			set
			{
                InnerWrapper.ActiveLayer = value;
			}
		}

		
		public void DeleteLayers(string name)
		{
            InnerWrapper.DeleteLayers(name);
		}

		
		/// <summary>
		/// Uses the defaults of the longer overload with hideGrid and hideDrawingMatte false, no
		/// projection and an opaque background.
		/// </summary>
		public Bitmap CreateBitmap(Size size)
		{
			// The inner call returns a stream that ImageHelper decodes; a null image gives a null
			// Bitmap instead of an exception here.
			var image = OblaLio.UserInterface.ImageHelper.FromStream(InnerWrapper.CreateBitmap(size, true, true, null, false));
		    return image != null
		        ? new Bitmap(image)
		        : null;
		}
		
		
		/// <summary>
		/// The inner call takes the opposite sense for grid and matte, so both flags are negated:
		/// hideGrid true is passed as false.
		/// </summary>
		public Bitmap CreateBitmap(Size size, bool hideGrid, bool hideDrawingMatte, Matrix projection, bool transparentBackground)
		{
		    // Wrapping the decoded image in a new Bitmap hands the caller a Bitmap object even
		    // when the helper yields some other Image type.
		    var image = OblaLio.UserInterface.ImageHelper.FromStream(InnerWrapper.CreateBitmap(size, !hideGrid, !hideDrawingMatte, projection, transparentBackground));
		    return image != null
		        ? new Bitmap(image)
		        : null;
		}
		
		
		public void Export(WindowExportFormat format, string path)
		{
            // Same as the three-argument overload with null options.
            InnerWrapper.Export(format, path, null);
		}

		
		public void Export(WindowExportFormat format, string path, ExportOptions options)
		{
            InnerWrapper.Export(format, path, options);
		}

		
		public void ExportPart(PartWindowExportFormat format, string path)
		{
            InnerWrapper.ExportPart(format, path);
		}

		
		public void ExportDrawingSheet(DrawingSheetWindowExportFormat format, DrawingSheetBatch batch, string path)
		{
            InnerWrapper.ExportDrawingSheet(format, batch, path);
		}

		

		public ICollection<Group> Groups
		{
			get
			{
                return InnerWrapper.Groups;
			}
		}

		
		public ICollection<Group> SelectedGroups
		{
			get
			{
                return InnerWrapper.SelectedGroups;
			}
			set
			{
                InnerWrapper.SelectedGroups = value;
			}
		}

		
		/// <summary>
		/// This overload requires a tool; the overload that takes an operation accepts null.
		/// </summary>
		public void SetTool(Tool tool)
		{
			Argument.ObjectIsNotNull("tool", tool);
			// The tool is initialized with this wrapper before the inner window sees it, so it is
			// bound to its window by the time it becomes active.
			tool.Initialize(this);
            InnerWrapper.SetTool(tool);
		}

		
		public void SetTool(Tool tool, ToolOperation operation)
		{
            // A null tool skips initialization but is still forwarded, so the inner window decides
            // what a null tool means for the given operation.
            tool?.Initialize(this);
            InnerWrapper.SetTool(tool, operation);
		}

		
		public Tool ActiveTool
		{
			get
			{
                return InnerWrapper.ActiveTool;
			}
		}

		
		public InteractionContext SceneContext
		{
			get
			{
                return InnerWrapper.SceneContext;
			}
		}

		
		public InteractionContext ActiveContext
		{
			get
			{
                return InnerWrapper.ActiveContext;
			}
		}

		
		public InteractionContext GetContext(IDocObject sceneSpaceRoot)
		{
			return InnerWrapper.GetContext(sceneSpaceRoot);
		}

		
		public InteractionMode InteractionMode
		{
			get
			{
                return InnerWrapper.InteractionMode;
			}
			set
			{
                InnerWrapper.InteractionMode = value;
			}
		}

		
		public Size Size
		{
			get
			{
                return InnerWrapper.Size;
			}
		}

		
		public Point CursorPosition
		{
			get
			{
                return InnerWrapper.CursorPosition;
			}
		}

		
		public Command Command
		{
			get
			{
                return InnerWrapper.Command;
			}
			set
			{
                InnerWrapper.Command = value;
			}
		}

		
		public Graphic Rendering
		{
			get
			{
                return InnerWrapper.Rendering;
			}
			set
			{
                InnerWrapper.Rendering = value;
			}
		}

		
		public void SetClipVolume(ClipViewShape shape, Frame frame, double radius)
		{
            InnerWrapper.SetClipVolume(shape, frame, radius);
		}

		
		public void ClearClipVolume()
		{
			InnerWrapper.ClearClipVolume();
		}

		
		public bool IsSketchConversionEnabled
		{
			get
			{
                return InnerWrapper.IsSketchConversionEnabled;
			}
			set
			{
                InnerWrapper.IsSketchConversionEnabled = value;
			}
		}

		
		public bool ExtendConstructionLines
		{
			get
			{
                return InnerWrapper.ExtendConstructionLines;
			}
			set
			{
                InnerWrapper.ExtendConstructionLines = value;
			}
		}

		public Units Units
		{
			get
			{
				return InnerWrapper.Units;
			}
		}

		/// <summary>
		/// Close and Delete have the same effect; both end in the inner wrapper's Delete.
		/// </summary>
		public void Close()
		{
            Delete();
        }

		public void Delete()
		{
            InnerWrapper.Delete();
        }

		/// <summary>
		/// Read from the inner wrapper, so every Window over the same inner object reports the same
		/// state after any one of them is deleted.
		/// </summary>
		public bool IsDeleted
		{
			get
			{
                return InnerWrapper.IsDeleted;
			}
		}

		/// <summary>
		/// Explicit implementation: keep-alive handling reaches the inner wrapper as the object
		/// whose lifetime matters, not this facade.
		/// </summary>
		IKeepAliveObject OblaLio.Api.V242.Extensibility.IKeepAliveWrapper.Subject
		{
			get
			{
				return InnerWrapper;
			}
		}

		/// <summary>
		/// The lease is the inner wrapper's own, so renewing it extends the inner object that every
		/// Window over it depends on.
		/// </summary>
		public ILease LifetimeLease
		{
			get
			{
				return InnerWrapper.LifetimeLease;
			}
		}
		
		public void RefreshRendering() 
		{
			InnerWrapper.RefreshRendering();
		}
		
		/// <summary>
		/// Read-only here; changes go through SetHorizontalFieldOfView, which adds the animate
		/// choice.
		/// </summary>
		public double HorizontalFieldOfView 
		{ 
			get { 
				return InnerWrapper.HorizontalFieldOfView; 
			} 
		}
		
		public void SetHorizontalFieldOfView(double fov, bool animate) 
		{
			InnerWrapper.SetHorizontalFieldOfView(fov, animate);
		}

		
		/// <summary>
		/// Read-only here; changes go through SetVerticalFieldOfView, which adds the animate
		/// choice.
		/// </summary>
		public double VerticalFieldOfView 
		{ 
			get { 
				return InnerWrapper.VerticalFieldOfView; 
			} 
		}
		
		public void SetVerticalFieldOfView(double fov, bool animate) 
		{
			InnerWrapper.SetVerticalFieldOfView(fov, animate);
		}

		public string FontName
		{
			get
			{
                return InnerWrapper.FontName;
			}
		}

		public double FontSize
		{
			get
			{
                return InnerWrapper.FontSize;
			}
		}

		/// <summary>
		/// Per-window events, forwarded through shims like the events at the top of the class.
		/// </summary>
		public event EventHandler<ActiveToolChangedEventArgs> ActiveToolChanged { add { InnerWrapper.Add_ActiveToolChanged(new EventHandlerShim<ActiveToolChangedEventArgs>(value)); } remove { InnerWrapper.Remove_ActiveToolChanged(new EventHandlerShim<ActiveToolChangedEventArgs>(value)); } }
		public event EventHandler<ValueChangedEventArgs<InteractionMode>> InteractionModeChanged { add { InnerWrapper.Add_InteractionModeChanged(new EventHandlerShim<ValueChangedEventArgs<InteractionMode>>(value)); } remove { InnerWrapper.Remove_InteractionModeChanged(new EventHandlerShim<ValueChangedEventArgs<InteractionMode>>(value)); } }
	}
}
