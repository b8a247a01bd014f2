using System;
using System.Collections.Generic;
using OblaLio.Api.V242.Geometry;
using OblaLio.Api.V242.Modeler;
using OblaLio.Collections;
using IFace = OblaLio.Modeler.IFace;
using ISolidBody = OblaLio.Modeler.ISolidBody;
using IHasAttributes = OblaLio.Modeler.IHasAttributes;
using AttributeType = OblaLio.Modeler.AttributeType;
using DefaultModeler = OblaLio.Modeler.DefaultModeler;
using SurfaceEvaluation = OblaLio.Geometry.SurfaceEvaluation;

namespace OblaLio.Api.V242.Unsupported
{
    /// <summary>
    /// face methods
    /// </summary>
    public class FaceMethods
    {
        private static UnsupportedFaceMethodsStatic factory;
        /// <summary>
        /// Created on first use through SingleCall.Create and reused by every later call.
        /// </summary>
        private static UnsupportedFaceMethodsStatic Static
        {
            get
            {
                return factory ?? (factory = SingleCall.Create<UnsupportedFaceMethodsStatic>());
            }
        }

        /// <summary>
        /// Find the point where the size of the radius of curvature is minimized.
        /// </summary>
        /// <param name="face">the face to inspect</param>
        /// <returns>the radius and the point on the face that is the minimum</returns>
        public static IList<Pair<double, PointUV>> FindMinRadius(Modeler.Face face)
        {
            // Passes false, so the search stays within the face's own parameter domain rather than
            // the whole surface domain.
            return Static.FindMinRadius(face,false);
        }

        /// <summary>
        /// Find the point where the size of the radius of curvature is minimized.
        /// </summary>
        /// <param name="face">the face to inspect</param>
        /// <param name="searchInAllSurfaceDomain">true if the search will be done in all surface domain.
        /// Default is false when the function uses the face param surface domain as search space.</param>
        /// <returns>the radius and the point on the face that is the minimum</returns>
        public static IList<Pair<double, PointUV>> FindMinRadius(Modeler.Face face, bool searchInAllSurfaceDomain)
        {
            return Static.FindMinRadius(face, searchInAllSurfaceDomain);
        }

        /// <summary>
        /// Returns a UV parameter sample grid (a list of row of UV).
        /// </summary>
        /// <param name="face">The face where to create the grid</param>
        /// <param name="nUDivision">Number of U division in the grid</param>
        /// <param name="nVDivisions">Number of V division in the grid</param>
        /// <param name="snapTol">Tolerance used to snap close grid divisions to topological edge</param>
        /// <returns>A UV parameter sample grid on the face</returns>
        public static IList<IList<FaceEvaluation>> FindFaceSampleGrid(Modeler.Face face, int nUDivision, int nVDivisions, double snapTol = 0.0001)
        {
            return Static.FindFaceSampleGrid(face,  nUDivision,  nVDivisions, snapTol);
        }

        /// <summary>
        /// Set Tag attribute (String) of a face
        /// </summary>
        /// <param name="face">Face</param>
        /// <param name="name">Tag to set</param>
        /// <returns>True if setting succeeded. False otherwise.</returns>
         public static bool SetTagAttribute(Modeler.Face face, string name)
         {
             return Static.SetTagAttribute(face, name);
         }
        
         /// <summary>
        /// Get Tag attribute (String) of a face
        /// </summary>
        /// <param name="face">Face</param>
        /// <param name="name">[out] Tag</param>
        /// <returns>True if getting succeeded. False otherwise</returns>
         public static bool GetTagAttribute(Modeler.Face face, ref string name)
         {
             return Static.GetTagAttribute(face, ref name);
         }

         /// <summary>
         /// Clean Tag attribute of a face
         /// </summary>
         /// <param name="face">Face</param>
         /// <returns>True if cleaning succeeded. False otherwise</returns>
         public static bool CleanTagAttribute(Modeler.Face face)
         {
             return Static.CleanTagAttribute(face);
         }
    }

    #region statics
    
    internal class UnsupportedFaceMethodsStatic : RemoteStatic
    { 
        /// <summary>
        /// retvals is filled by the task given to Execute. Only each result's radius and UV
        /// parameter are kept; the rest of the SurfaceEvaluation is dropped.
        /// </summary>
        public IList<Pair<double, PointUV>> FindMinRadius(Modeler.Face face, bool searchInAllSurfaceDomain)
        {
            var retvals = new List<Pair<double, PointUV>>();
            // The face is unwrapped before the task is built, so an invalid argument is reported
            // under the name "face" before any modeler call.
            IFace modelerFace = Modeler.Face.Unwrap("face", face);
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                                              new Task(() => {
                                               var result = new FastIndexList<Pair<double, SurfaceEvaluation>>();
                                               DefaultModeler.Modeler.FindMiniumRadiusOfCurvature(modelerFace, result, searchInAllSurfaceDomain);
                                               foreach (var item in result)
                                               {
                                                   retvals.Add(new Pair<double, PointUV>(item.First, new PointUV(item.Second.Param.U, item.Second.Param.V)));
                                               }
                                          }));
            return retvals;
        }

        /// <summary>
        /// A new exception is built on every access, so each throw gets its own instance.
        /// </summary>
        private static Exception ModelerFaceBelongsToDesignBody
        {
            get
            {
                return new ArgumentException("The modeler face belongs to a design body.");
            }
        }

        /// <summary>
        /// Returns a UV parameter sample grid (a list of row of UV).
        /// </summary>
        /// <param name="face">The face where to create the grid</param>
        /// <param name="nUDivision">Number of U division in the grid</param>
        /// <param name="nVDivisions">Number of V division in the grid</param>
        /// <param name="snapTol">Tolerance used to snap close grid divisions to topological edge</param>
        /// <returns>A UV parameter sample grid on the face</returns>
        public IList<IList<FaceEvaluation>> FindFaceSampleGrid(Modeler.Face face, int nUDivision, int nVDivisions, double snapTol = 0.0001)
        {
            IFace modelerFace = Modeler.Face.Unwrap("face", face);
            var retval = new List<IList<FaceEvaluation>>();
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                                              new Task(() => {
                  // Each row returned by the modeler becomes one inner list, keeping row and item
                  // order.
                  foreach (var grid in DefaultModeler.Modeler.FindFaceSampleGrid(modelerFace, nUDivision, nVDivisions, snapTol))
                  {
                                var rowRes = new List<FaceEvaluation>();
                      foreach (var item in grid)
                      {
                          rowRes.Add(FaceEvaluation.Wrap(item));
                      }
                      retval.Add(rowRes);
                  }
                                          }));

            return retval;
        }

		/// <summary>
        /// Set Tag attribute (String) of a face
        /// </summary>
        /// <param name="face">Face</param>
        /// <param name="tag">Tag to set</param>
		/// <returns>True if setting succeeded. False otherwise.</returns>
        public bool SetTagAttribute(Modeler.Face face, string tag)
        {
            // Only faces of a solid body can be tagged. A non-solid body returns false without
            // writing, and a solid body with a nominal body throws.
            IFace modelerFace = Modeler.Face.Unwrap("face", face);
			
			// Tags are only supported for modeler faces (not design faces).
			if (modelerFace.Body is ISolidBody)
			{
				if (NominalBodyHelper.GetNominalBody((modelerFace.Body as ISolidBody)) != null) { throw ModelerFaceBelongsToDesignBody; }
				((IHasAttributes)modelerFace).SetAttribute(AttributeType.Tag, tag);
				return true;
			}

			return false;
        }

		/// <summary>
        /// Get Tag attribute (String) of a face
        /// </summary>
        /// <param name="face">Face</param>
        /// <param name="tag">[out] Tag</param>
		/// <returns>True if getting succeeded. False otherwise.</returns>
        public bool GetTagAttribute(Modeler.Face face, ref string tag)
        {
            IFace modelerFace = Modeler.Face.Unwrap("face", face);
			
			// A null and an empty attribute both count as no tag. In that case the ref argument
			// keeps the value the caller passed in.
			string result = ((IHasAttributes)modelerFace).GetAttribute(AttributeType.Tag);
			if (string.IsNullOrEmpty(result) == false)
			{
				tag = result;
				return true;
			}

			return false;
        }

		/// <summary>
        /// Clean Tag attribute of a face
        /// </summary>
        /// <param name="face">Face</param>
		/// <returns>True if cleaning succeeded. False otherwise.</returns>
        public bool CleanTagAttribute(Modeler.Face face)
        {
            IFace modelerFace = Modeler.Face.Unwrap("face", face);
			
			ISolidBody body = (modelerFace.Body as ISolidBody);
			// Unlike SetTagAttribute, a face of a design body returns false here instead of
			// throwing. Clearing writes a null tag rather than removing the attribute type.
			if ((body != null) && (NominalBodyHelper.GetNominalBody(body) == null))
			{
				((IHasAttributes)modelerFace).SetAttribute(AttributeType.Tag, (string)null);
				return true;
			}

			return false;			
        }
    }

    #endregion
}
