/*
 * Creates a face size control on a single face under write access and returns it in the context of
 * the face that was passed in.
 */
using OblaLio.Commands;
using OblaLio.Api.V242.Modeler;

using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace OblaLio.Api.V242.Analysis
{
    internal class FaceSizeControlStatic : RemoteStatic
    {
        public IFaceSizeControl Create(IDesignFace referenceFace)
        {
            Argument.ObjectIsNotNull("referenceFace", referenceFace);
            return RemoteObject.Result<IFaceSizeControl>(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {

                var targetFace = DesignFaceGeneral.Unwrap("referenceFace", referenceFace);

                // The calculated size may be null. The ElementSize entry is added only when it has
                // a value, while DivisionNumber is always set to 0.
                double? elementSize = AmiMeshControlHelper.GetCalculatedElementSize(new Collection<IEvaluation> { targetFace });

                var parameters = new Dictionary<AnalysisMeshFaceControlParameterType, IFlexibleParameterValue>();
                if (elementSize.HasValue)
                    parameters.Add(AnalysisMeshFaceControlParameterType.ElementSize, new FlexibleLengthParameterValue(elementSize.Value));
                parameters.Add(AnalysisMeshFaceControlParameterType.DivisionNumber, new FlexibleIntegerParameterValue(0));

                // The control is created on the parent of the body that owns the face, with that
                // one face and the parameters built above.
                var wrapper = FaceSizeControl.Wrap(AnalysisMeshFaceControl.Create(targetFace.GetParentOrSelf<INominalBody>().Parent, new List<INominalFace> { targetFace }, parameters));
                // GetOccurrence maps the new master control to the occurrence that matches
                // referenceFace.
                return wrapper.GetOccurrence(referenceFace);
            });
        }
    }
}
