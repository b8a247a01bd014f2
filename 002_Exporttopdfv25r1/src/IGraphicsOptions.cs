/*
 * Declares read-only boolean switches for faces, edges, vertices, curves, notes, instancing and
 * per-face meshing.
 */
namespace OblaLio.Api.V242.Examples {
  internal interface IGraphicsOptions {
    bool ShowFaces { get; }
    bool ShowEdges { get; }
    bool ShowVertices { get; }
    bool ShowCurves { get; }
    bool ShowNotes { get; }
    bool UseInstances { get; }
    bool MeshEachFace { get; }
  }
}
