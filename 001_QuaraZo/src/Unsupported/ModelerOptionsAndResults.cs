using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using ApiSel = OblaLio.Api.V242;
using ScApi = OblaLio.Api.V242;
using Modeler = OblaLio.Api.V242.Modeler;
using ScModeler = OblaLio.Modeler;

using Geom = OblaLio.Geometry;
using ApiGeom = OblaLio.Api.V242.Geometry;

using SCCollections = OblaLio.Collections;
using Unsupported = OblaLio.Api.V242.Unsupported;

using OblaLio.Api.V242.Modeler;
using OblaLio.Modeler;
using System.Drawing;

namespace OblaLio.Api.V242.Unsupported
{
    /// <summary>
    /// Only internal code fills this result. The constructor sets just Valid and Normal, so Point,
    /// ProjectedPoint and Entity stay null until set.
    /// </summary>
    [Serializable]
    public class BodyProjectResults
    {
        internal BodyProjectResults()
        {
            // A zero normal together with Valid false means an unfilled result reads as invalid.
            // Check Valid before using the other fields.
            Normal = Geometry.Direction.Zero;
            Valid = false;
        }

        /// <summary>
        /// The result of the operation. If true the other fields have meaningful values.
        /// </summary>
        public bool Valid { get; internal set; }

        /// <summary>
        /// The starting point in world space.
        /// </summary>
        public Geometry.Point Point { get; internal set; }

        /// <summary>
        /// The projected point in world space.
        /// </summary>
        public Geometry.Point ProjectedPoint { get; internal set; }

        /// <summary>
        /// The outward body normal at the projected point.
        /// </summary>
        public Geometry.Direction Normal { get; internal set; }

        /// <summary>
        /// The body, face or edge containing the projected point.
        /// </summary>
        public Modeler.Topology Entity { get; internal set; }
    }
}


namespace OblaLio.Api.V242.Unsupported
{
    #region ReplaceFace
    //-----------------------------------------------------------
    // REPLACE FACE ARGS and RESULTS


    [Serializable]
    public class ReplaceFaceOptions
    {
        /// <summary>
        /// Gives the same result as the public constructor.
        /// </summary>
        public static ReplaceFaceOptions Create()
        {
            return new ReplaceFaceOptions();
        }
        public ReplaceFaceOptions()
        {
            // The defaults use length accuracy for the tolerance and turn on the face intersection
            // check. Non-manifold output and topology changes are off.
            Tolerance = Geom.Accuracy.LengthAccuracy;
            AllowNonManifold = false;
            AllowTopologyChanges = false;
            CheckFaceIntersections = true;
        }

        /// <summary>
        /// The tolerance used when creating the merging the edges of the replaced faces.
        /// </summary>
        public double Tolerance { get; set; }


        /// <summary>
        /// Allow non-manifold output. Ordering will be changed before checking this.
        /// </summary>
        public bool AllowNonManifold { get; set; }


        /// <summary>
        /// Allow replacement of faces even if it will result in change in topological structure.
        /// </summary>
        public bool AllowTopologyChanges { get; set; }


        /// <summary>
        /// Checks for intersections between the edges of the replacement surfaces.
        /// </summary>
        public bool CheckFaceIntersections { get; set; }

    }
    #endregion
}

namespace OblaLio.Api.V242.Unsupported
{
    using CheckMessage = OblaLio.Api.V242.Modeler.CheckMessage;

    #region Inspecting Bodies
    //-----------------------------------------------------------
    // INSPECTION


    [Serializable]
    public class InspectResult
    {

        #region Public Methods

        /// <summary>
        /// A list of the issues for all the types returned from Faceter.Inspect
        /// </summary>
        public ICollection<CheckMessage> Issues
        {
            // The flattened collection is rebuilt from _errors on every read. Changes to the
            // returned collection never reach _errors, and it is empty when no issues were added.
            get
            {
                SCCollections.Set<CheckMessage> list = new SCCollections.Set<CheckMessage>();

                foreach (KeyValuePair<CheckMessage.CheckMessageID, List<CheckMessage>> pair in _errors)
                {
                    list.AddRange(pair.Value);
                }

                return list;
            }
        }

        /// <summary>
        /// A list of the types of issues. 
        /// </summary>
        public ICollection<CheckMessage.CheckMessageID> IssueTypes
        {
            // Dictionary keys are unique, so each message ID is added once. The result holds only
            // IDs that have at least one message.
            get
            {
                SCCollections.Set<CheckMessage.CheckMessageID> ids = new SCCollections.Set<CheckMessage.CheckMessageID>();

                foreach (KeyValuePair<CheckMessage.CheckMessageID, List<CheckMessage>> pair in _errors)
                {
                    ids.Add(pair.Key);
                }

                return ids;
            }
        }

        /// <summary>
        /// Get the list of message of the given type
        /// </summary>
        public ICollection<ApiSel.Modeler.CheckMessage> IssuesOfType(CheckMessage.CheckMessageID issueType)
        {
            SCCollections.Set<ApiSel.Modeler.CheckMessage> messages = new SCCollections.Set<CheckMessage>();

            // An ID with no messages gives an empty collection instead of throwing.
            if (_errors.ContainsKey(issueType))
            {
                messages.AddRange(_errors[issueType]);
            }

            return messages;
        }

        /// <summary>
        /// A list of the body, face, edge, loop, shell and points that have issues.
        /// </summary>
        public ICollection<Modeler.Topology> IssueEntities
        {
            get
            {
                // Only the first entity of each message is collected, and messages with no
                // entities add nothing. Issues is rebuilt on each read of this property.
                SCCollections.Set<ApiSel.Modeler.Topology> list = new SCCollections.Set<Modeler.Topology>();

                foreach (CheckMessage msg in Issues)
                {
                    if (msg.ModelerEntities.Count > 0)
                    {
                        list.Add(SCCollections.CollectionHelper.GetFirstMember<ApiSel.Modeler.Topology>(msg.ModelerEntities));
                    }
                }

                return list;
            }
        }

        /// <summary>
        /// Get a list of issues found for the given entity
        /// </summary>
        public ICollection<CheckMessage> GetIssuesFor(ApiSel.Modeler.Topology entity)
        {
            SCCollections.Set<ApiSel.Modeler.CheckMessage> list = new SCCollections.Set<CheckMessage>();
            // The Count check skips the Contains call for messages with no entities.
            foreach (CheckMessage msg in Issues)
            {
                if (msg.ModelerEntities.Count > 0 && msg.ModelerEntities.Contains(entity))
                {
                    list.Add(msg);
                }
            }

            return list;
        }

        /// <summary>
        /// Get the entities involved in a specific issueType.
        /// </summary>
        public ICollection<CheckMessage> GetIssueEntitiesFor(CheckMessage.CheckMessageID issueType)
        {
            // Filters the flattened Issues by MessageId and returns the messages themselves. The
            // result holds the same messages as IssuesOfType for that ID.
            SCCollections.Set<ApiSel.Modeler.CheckMessage> list = new SCCollections.Set<CheckMessage>();

            foreach (CheckMessage msg in Issues)
            {
                if (msg.MessageId == issueType)
                {
                    list.Add(msg);
                }
            }

            return list;
        }
        #endregion


        #region Internal and private methods


        /// <summary>
        /// Constructor is internal, so can't inherit from it to adorn with serialize attribute
        /// </summary>
        internal InspectResult()
        {
            // Starting with an empty dictionary makes every accessor return an empty collection
            // before any issue is added.
            _errors = new Dictionary<CheckMessage.CheckMessageID, List<CheckMessage>>();
        }


        /// <summary>
        /// Unwrap/Wrap the check messages to and from API 2.1 and API 2.0
        /// </summary>
        static internal OblaLio.InspectResult UnWrap(InspectResult result)
        {
            OblaLio.InspectResult res = new OblaLio.InspectResult();
            foreach (CheckMessage msg in result.Issues)
            {
                // The modeler's CheckMessage constructor takes the entities first, while the API
                // constructor in Wrap takes the type first. Keep the argument order matched to
                // each one.
                OblaLio.CheckMessage newMsg = new OblaLio.CheckMessage(
                    ApiSel.Modeler.Topology.Unwrap("entities", msg.ModelerEntities),
                    ApiSel.Modeler.CheckMessageTypeHelper.GetInternal(msg.Type), ApiSel.Modeler.CheckMessageTypeHelper.GetInternal(msg.MessageId), msg.ModelerMessage);
                res.AddIssue(newMsg);
            }

            return res;
        }

        static internal InspectResult Wrap(OblaLio.InspectResult scresult)
        {
            // AddIssue regroups the wrapped messages by MessageId. Within each ID they keep the
            // modeler's order.
            InspectResult result = new InspectResult();
            foreach (OblaLio.CheckMessage msg in scresult.Issues)
            {
                CheckMessage newMsg = new CheckMessage(ApiSel.Modeler.CheckMessageTypeHelper.GetExternal(msg.MessageType),
                    ApiSel.Modeler.CheckMessageTypeHelper.GetExternal(msg.MessageID),
                    ApiSel.Modeler.Topology.Wrap(msg.ModelerEntities),
                    msg.ModelerMessage, msg.ScalarValue);
                result.AddIssue(newMsg);

            }
            return result;

        }
        private void AddIssue(CheckMessage msg)
        {
            // The per-ID list is created the first time an ID is seen. Later messages with the
            // same ID are appended in the order they arrive.
            if (!_errors.ContainsKey(msg.MessageId))
            {
                _errors[msg.MessageId] = new List<CheckMessage>();
            }
            _errors[msg.MessageId].Add(msg);
        }


        /// <summary>
        /// Maps each message ID to its messages in insertion order. The field is readonly, so the
        /// dictionary itself is never replaced.
        /// </summary>
        private readonly Dictionary<CheckMessage.CheckMessageID, List<CheckMessage>> _errors;
        #endregion


        /// <summary>
        /// The string version of this result for debugging
        /// </summary>
        public override string ToString()
        {
            // Issues and IssueEntities each rebuild their collections, so the cost of this call
            // grows with the number of issues.
            return string.Format("InspectResult : Number of Issues: {0} , Number of Entities {1}, Number of Issue types: {2}",
                Issues != null ? Issues.Count.ToString() : "none", IssueEntities.Count, IssueTypes.Count);

        }
    }
    #endregion
}


namespace OblaLio.Api.V242.Unsupported
{
    [Serializable]
    public class OffsetErrorInfo
    {
        #region Enums
        public enum ErrorType
        {
            NoError,
            CannotOffset,
            GeneralError
        }
        #endregion
        #region Public Properties
        #region Problem Entities

        /// <summary>
        /// ProblemEntities returns this list instance itself, not a copy. Only Wrap fills it.
        /// </summary>
        private ICollection<Modeler.Topology> _entities;
        public ICollection<Modeler.Topology> ProblemEntities
        {
            get
            {
                return _entities;
            }
        }
        #endregion


        #region Error Type
        public ErrorType Error { get; internal set; }

        #endregion

        #region Error Message
        public string Message { get; internal set; }
        #endregion

        #region Hint Points
        public ICollection<Geometry.Point> HintPoints { get; internal set; }
        #endregion
        #endregion

        internal OffsetErrorInfo()
        {
            // Both collections start empty, so ToString and loops over them never see null. Error
            // starts as NoError.
            _entities = new List<Modeler.Topology>();
            HintPoints = new List<Geometry.Point>();
            Error = ErrorType.NoError;

        }

        #region Wrap/Unwrap
        internal static OffsetErrorInfo Wrap(OblaLio.Modeler.OffsetErrorInfo scresult)
        {
            OffsetErrorInfo result = new OffsetErrorInfo();
            // Each modeler error type maps one-to-one to the API enum. An unrecognised value
            // throws ArgumentOutOfRangeException, so a new modeler member needs its own case here.
            switch (scresult.Error)
            {
                case ScModeler.OffsetErrorInfo.ErrorType.NoError:
                    result.Error = ErrorType.NoError;
                    break;
                case ScModeler.OffsetErrorInfo.ErrorType.CannotOffset:
                    result.Error = ErrorType.CannotOffset;
                    break;
                case ScModeler.OffsetErrorInfo.ErrorType.GeneralError:
                    result.Error = ErrorType.GeneralError;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            result.Message = scresult.Message;
            foreach (Geom.Point3D pt in scresult.HintPoints)
            {
                // Each hint point is rebuilt from its X, Y and Z coordinates.
                result.HintPoints.Add(ApiGeom.Point.Create(pt.X, pt.Y, pt.Z));
            }

            foreach (ScModeler.ITopology entity in scresult.ProblemEntities)
            {
                result._entities.Add(ApiSel.Modeler.Topology.Wrap(entity));
            }

            return result;
        }
        #endregion

        /// <summary>
        /// The debug string version of this object 
        /// </summary>
        public override String ToString()
        {
            return string.Format("OffsetErrorInfo : Error {0}, Entities {1}", Error, ProblemEntities.Count);
        }
    }
}

namespace OblaLio.Api.V242.Unsupported
{
    //-----------------------------------------------------------
    // BOOLEAN

    #region Merge Bodies
    //-----------------------------------------------------------
    // MERGE BODIES


    [Serializable]
    public class MergeBodiesOptions
    {
        private bool merge;
        private double tolerance;


        /// <summary>
        /// Create is the only way to construct this class. Fields keep their type defaults, so a
        /// new instance has Merge false and Tolerance 0.
        /// </summary>
        private MergeBodiesOptions()
        { }
        /// <summary>
        /// The debug string version of this class
        /// </summary>
        public override String ToString()
        {
            return string.Format("MergeBodiesOptions : Merge {0}, AllowDisjoint {1}", Merge, Tolerance);
        }

        #region Properties
        public bool Merge
        {
            get { return merge; }
            set { merge = value; }
        }

        public double Tolerance
        {
            get { return tolerance; }
            set { tolerance = value; }
        }
        #endregion

        #region Create
        public static MergeBodiesOptions Create()
        {
            return new MergeBodiesOptions();
        }

        public static ScModeler.MergeBodiesOptions UnWrap(MergeBodiesOptions opts)
        {
            return new ScModeler.MergeBodiesOptions()
            { Tolerance = opts.Tolerance };
        }
        #endregion
    }
    #endregion

    #region Boolean Unite
    //-----------------------------------------------------------
    // BOOLEAN Failure Info

    [Serializable]
    public class BooleanFailureInfo
    {
        #region Public Properties
        public ApiSel.Modeler.BooleanException.BooleanFailureType ErrorType { get; internal set; }

        public ICollection<Modeler.Topology> TargetEntities { get; internal set; }

        public ICollection<Modeler.Topology> ToolEntities { get; internal set; }

        /// <summary>
        /// This is a help property to return all the entities into one list instead of 2 separate ones.
        /// </summary>
        /// <remarks>
        /// Look at remarks on TargetEntities and ToolEntities.
        /// </remarks>
        public ICollection<Modeler.Topology> Entities
        {
            get
            {
                // Builds a new list on every read, with targets first and then tools. Both
                // collections must already be set, as Wrap does. AddRange throws on null.
                List<ApiSel.Modeler.Topology> returnEntities = new List<Modeler.Topology>();
                returnEntities.AddRange(TargetEntities);
                returnEntities.AddRange(ToolEntities);
                return returnEntities;
            }
        }

        public ICollection<Geometry.Point> ProblemPoints { get; internal set; }

        public string Notes { get; internal set; }
        #endregion

        private BooleanFailureInfo()
        { }


        /// <summary>
        /// Replaces all three collections with new lists, so whatever retval held before is
        /// discarded. retval must not be null.
        /// </summary>
        static public void Wrap(OblaLio.Modeler.BooleanFailureInfo info, ref BooleanFailureInfo retval)
        {
            retval.TargetEntities = new List<Modeler.Topology>();
            foreach (ScModeler.ITopology entity in info.TargetEntities)
            {
                retval.TargetEntities.Add(ApiSel.Modeler.Topology.Wrap(entity));
            }

            retval.ToolEntities = new List<Modeler.Topology>();
            foreach (ScModeler.ITopology entity in info.ToolEntities)
            {
                retval.ToolEntities.Add(ApiSel.Modeler.Topology.Wrap(entity));
            }
            retval.ProblemPoints = new List<Geometry.Point>();

            foreach (Geom.Point3D pt in info.ProblemPoints)
            {
                retval.ProblemPoints.Add(Geometry.Point.Wrap(pt));
            }

            retval.Notes = info.Notes;

            // Several names differ between the two enums. For example, OpposeSheets maps to
            // OpposedSheets, NonFaceBody to TSheet and ToolSameAsTarget to SameToolAndTarget.
            switch (info.ErrorType)
            {
                case BooleanFailure.None:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.NoFailure;
                    break;
                case BooleanFailure.Unspecified:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.Failure;
                    break;
                case BooleanFailure.OpposeSheets:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.OpposedSheets;
                    break;
                case BooleanFailure.SolidHasVoid:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.SolidHasVoid;
                    break;
                case BooleanFailure.ToolAndTargetPartiallyCoincident:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.PartialCoincidence;
                    break;
                case BooleanFailure.NonFaceBody:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.TSheet;
                    break;
                case BooleanFailure.NonManifold:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.NonManifold;
                    break;
                case BooleanFailure.NonManifoldTarget:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.NonManifoldTarget;
                    break;
                case BooleanFailure.NonManifoldTool:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.NonManifoldTool;
                    break;
                case BooleanFailure.ImprintingFailed:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.ImprintingFailed;
                    break;
                case BooleanFailure.IntersectFailed:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.IntersectFailed;
                    break;
                case BooleanFailure.InvalidFace:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.InvalidFace;
                    break;
                case BooleanFailure.SolidsAreInsideOut:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.InsideOut;
                    break;
                case BooleanFailure.ToolSameAsTarget:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.SameToolAndTarget;
                    break;
                case BooleanFailure.MissingGeom:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.MissingGeom;
                    break;
                case BooleanFailure.DuplicateTools:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.DuplicateTools;
                    break;
                case BooleanFailure.InvalidTarget:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.InvalidTarget;
                    break;
                case BooleanFailure.InvalidTool:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.InvalidTool;
                    break;
                case BooleanFailure.ResultNotSolid:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.ResultNotSolid;
                    break;
                case BooleanFailure.TargetConsumed:
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.TargetConsumed;
                    break;
                default:

                    // An unrecognised modeler value falls back to Failure instead of throwing,
                    // unlike the offset and sweep wrappers.
                    retval.ErrorType = ScApi.Modeler.BooleanException.BooleanFailureType.Failure;
                    break;

            }


        }
        /// <summary>
        /// The returned instance has null collections. Entities and ToString read them, so they
        /// need Wrap to fill them first.
        /// </summary>
        static public BooleanFailureInfo Create()
        {
            return new BooleanFailureInfo();
        }

        static public BooleanFailureInfo Wrap(OblaLio.Modeler.BooleanFailureInfo info)
        {
            BooleanFailureInfo retval = new BooleanFailureInfo();
            BooleanFailureInfo.Wrap(info, ref retval);
            return retval;
        }
        public override string ToString()
        {
            // Reads Entities and ProblemPoints counts, so both entity lists and ProblemPoints must
            // be set.
            return
                string.Format("BooleanFailureInfo : Error {0}  \"{1}\", Entities {2}, Points {3}",
                ErrorType, Notes, Entities.Count, ProblemPoints.Count);
        }
    }

    #endregion
}


namespace OblaLio.Api.V242.Unsupported
{
    [Serializable]
    public class SweepOutcome
    {
        #region Public Methods


        public enum ErrorType
        {
            NoFailure,

            /// <summary>
            ///  The sweep operation failed
            /// </summary>
            Failure,

            /// <summary>
            /// There are fold-overs in the swept body.
            /// </summary>
            SelfIntersect,

            /// <summary>
            /// IsSolid was true, but the profile is not planar.
            /// </summary>
            ProfileNotPlanar,
        }


        /// <summary>
        /// The error code
        /// </summary>
        public ErrorType ErrorCode { get; internal set; }

        /// <summary>
        /// Are there warnings?
        /// </summary>
        public bool HasWarnings { get; internal set; }

        /// <summary>
        /// The problem points
        /// </summary>
        public ICollection<Geometry.Point> ProblemPoints { get; internal set; }

        /// <summary>
        /// The notes
        /// </summary>
        public string Notes { get; internal set; }


        /// <summary>
        /// The problem entities
        /// </summary>
        public ICollection<Modeler.Topology> ProblemEntities { get; internal set; }

        /// <summary>
        /// Returns true if nothing weird happened. This just checks the error code != NoFailure.
        /// </summary>
        public bool Success
        {
            // Warnings do not affect Success. A result can succeed and still have HasWarnings
            // true.
            get { return ErrorCode == ErrorType.NoFailure; }
        }

        /// <summary>
        /// The resultant body. If Success is false this is possibly null, but either way you shouldn't touch it!
        /// Unless you can live with invalid geometry. Returned clone body.
        /// </summary>
        public Modeler.Body ResultBody { get; internal set; }

        /// <summary>
        /// The string version of this object for debugging
        /// </summary>

        public override String ToString()
        {
            return string.Format("SweepOutcome Result={0}, Error={1}, Warning={2}", ResultBody, ErrorCode, HasWarnings);
        }
        #endregion


        #region Wrap/Unwrap
        static public SweepOutcome Wrap(OblaLio.Modeler.SweepOutcome outcome)
        {
            SweepOutcome result = new SweepOutcome();

            // no failure info: no failure; a failure info of another kind: a failure
            switch (outcome.FailInfo == null ? SweepError.NoFailure : (outcome.FailInfo as SweepFailureInfo)?.ErrorCode ?? SweepError.Failure)
            {
                case SweepError.NoFailure:
                    result.ErrorCode = ErrorType.NoFailure;
                    break;
                case SweepError.Failure:
                    result.ErrorCode = ErrorType.Failure;
                    break;
                case SweepError.SelfIntersect:
                    result.ErrorCode = ErrorType.SelfIntersect;
                    break;
                case SweepError.ProfileNotPlanar:
                    result.ErrorCode = ErrorType.ProfileNotPlanar;
                    break;
                default:
                    // A SweepError value with no case here throws. Add a case when the modeler
                    // enum gains a member.
                    throw new ArgumentOutOfRangeException();
            }

            result.HasWarnings = outcome.HasWarnings;

            // Without failure info, ProblemEntities, ProblemPoints and Notes stay null. Each list
            // also stays null when the modeler's list is null, so callers must check for null.
            if (outcome.FailInfo != null)
            {
                if (outcome.FailInfo.Entities != null)
                {
                    result.ProblemEntities = new List<Modeler.Topology>();
                    foreach (ScModeler.ITopology entity in outcome.FailInfo.Entities)
                    {
                        result.ProblemEntities.Add(ApiSel.Modeler.Topology.Wrap(entity));
                    }
                }

                if (outcome.FailInfo.ProblemPoints != null)
                {
                    result.ProblemPoints = new List<Geometry.Point>();
                    foreach (Geom.Point3D pt in outcome.FailInfo.ProblemPoints)
                    {
                        result.ProblemPoints.Add(Geometry.Point.Wrap(pt));
                    }
                }
                result.Notes = outcome.FailInfo.Notes;
            }

            // The body is wrapped whenever the modeler returns one, even when ErrorCode shows a
            // failure.
            if (outcome.SweptBody != null)
                result.ResultBody = ApiSel.Modeler.Body.Wrap(outcome.SweptBody);

            return result;
        }
        #endregion

    }

    #region Sweep Body

    /// <summary>
    /// Arguments used when calling ModelerSweep
    /// </summary>
    [Serializable]
    public class SweepOptions
    {
        #region Ctors
        private SweepOptions()
        {
            // The defaults turn on merging, normal sweeping and self-intersection repair, with a
            // fit tolerance of 1e-05. SolidResult is not set here, so it defaults to false.
            Merge = true;
            PathTolerance = Geometry.Accuracy.LinearResolution;
            FitTolerance = 1e-05;
            SweepNormalTrajectory = true;
            RepairSelfIntersections = true;
        }

        public static SweepOptions Create()
        {
            return new SweepOptions();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Should non-manifold simple booleans occur during a sweep, should they be merged. Default is true since 99% of the time, this is the desired.
        /// This is not the same as creating the result body from a Shell. The merge we do here means if,
        /// say, you had a path that was a triangle, there be a point where two shells from faces interseced. We'll then
        /// do a boolean unite to connect the the results of these intersections. For example, we'll unite nonmanifolding
        /// bodies that are touching, as below.
        /// <img src = "CreateSweepBody_1.PNG"/><br/>
        /// <img src = "CreateSweepBody_2.PNG"/>
        /// </summary>
        public bool Merge { get; internal set; }

        /// <summary>
        /// Sweep the normal of the profile around the trajectory. This is true by default.
        /// </summary>
        public bool SweepNormalTrajectory { get; set; }


        /// <summary>
        /// The fit tolerance is used when fitting splines to the resultant bodies and can be adjusted if the desired result is not generated.
        /// This value must be at least 100x the linear resolution and should not be larger than the linear resolution.
        /// </summary>
        public double FitTolerance { get; set; }


        /// <summary>
        /// The path tolerance specifies how close to the edges of the path the sweep will come. This value
        /// must be at most as large as the linear resolution.
        /// </summary>
        public double PathTolerance { get; set; }

        /// <summary>
        /// If true the profile is assumed to be a solid and a solid result is returned. If the profile is not
        /// planar this will cause an error. If the result is not a solid (non-zero volume) an error will result.
        /// If the result is not a solid, this flag will need to be set to false, since the object returned from the
        /// sweep is generally sketch edges (circle edges). This is because the generated splines are approximated
        /// to within the linear resolution, instead of being exact.
        /// </summary>
        public bool SolidResult { get; set; }


        /// <summary>
        /// This flag handles "folded over" edges / sweeps. The default it true, which means sweeps will be repaired
        /// in the event of folds / self intersections
        /// </summary>
        public bool RepairSelfIntersections { get; set; }


        /// <summary>
        /// String debug version of this object
        /// </summary>
        public override string ToString()
        {
            return string.Format("SweepOptions Merge={0} SweepNormal={1} FitTol={2} PathTol={3} SolidResult={4} RepairSelfInt={5} ",
                Merge, SweepNormalTrajectory, FitTolerance, PathTolerance, SolidResult, RepairSelfIntersections);

        }
        #endregion


        #region Wrap/Unwrap
        static public ScModeler.SweepOptions UnWrap(SweepOptions options)
        {
            // All six options are copied one-to-one. A new property has to be added here or the
            // modeler never sees it.
            ScModeler.SweepOptions retval = new ScModeler.SweepOptions();
            retval.Merge = options.Merge;
            retval.PathTolerance = options.PathTolerance;
            retval.FitTolerance = options.FitTolerance;
            retval.SolidResult = options.SolidResult;
            retval.RepairSelfIntersections = options.RepairSelfIntersections;
            retval.SweepNormalTrajectory = options.SweepNormalTrajectory;

            return retval;
        }
        #endregion
    }
    #endregion
}
