using System;
using System.Collections.Generic;

namespace OblaLio.Api.V242.Unsupported
{
    /// <summary>
    /// Doc Object methods
    /// </summary>
    public class DocObjectMethods
    {
        private static UnsupportedDocObjectMethodsStatic factory;
        private static UnsupportedDocObjectMethodsStatic Static
        {
            get
            {
                // The proxy is created on first use and reused for every later call through this
                // class.
                return factory ?? (factory = SingleCall.Create<UnsupportedDocObjectMethodsStatic>());
            }
        }

        /// <summary>
        /// Returns a string-based path that can be used with FromPath to retrieve the same docObject again.
        /// </summary>
        /// <param name="docObject">The object to make the path for.</param>
        /// <returns>a string path to the object.</returns>
        public static string ToPath(IDocObject docObject)
        {
            return Static.ToPath(docObject);
        }

        /// <summary>
        /// Returns the document object in the document that corresponds to the relative path.
        /// </summary>
        /// <param name="doc">The document to search within.</param>
        /// <param name="path">The relative path to the document object.</param>
        /// <returns></returns>
        public static IDocObject FromPath(Document doc, string path)
        {
            return Static.FromPath(doc, path);
        }
        
        /// <summary>
        /// Lock or unlock one DocObject (may be natural bodies or datum planes)
        /// </summary>
        /// <param name="entity">DocObject to lock or unlock (may be natural body or datum plane)</param>
        /// <param name="locked">Locked state desired</param>
        public static void LockEntities(DocObject entity, bool locked)
        {
            // Wraps the single entity in a list so that both overloads go through the same
            // collection-based implementation.
            var entities = new List<DocObject> { entity };
            // Runs the lock change with write access, on any thread.
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, 
                                              new Task(() => {
                                                                       Static.LockEntities(entities, locked); 
                                                                   }));
        }

        /// <summary>
        /// Lock or unlock a group of DocObjects
        /// </summary>
        /// <param name="entities">DocObject(s) to lock or unlock (may be natural bodies or datum planes)</param>
        /// <param name="locked">Locked state desired</param>
        public static void LockEntities(ICollection<DocObject> entities, bool locked)
        {
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, 
                                              new Task(() => {
                            Static.LockEntities(entities, locked); 
                                                                   }));
        }

        internal class UnsupportedDocObjectMethodsStatic : RemoteStatic
        {
            public string ToPath(IDocObject docObject)
            {
                var o = DocObjectGeneral.Unwrap("docObject", docObject);
                return NominalPathHelper.ToIdPath(o);
            }

            public IDocObject FromPath(Document doc, string path)
            {
                var d = Document.Unwrap("doc", doc);
                var context = DocManager.Instance.GetContext(d);
                var o = NominalPathHelper.FromIdPath(context, path,true);
                return DocObjectGeneral.Wrap(o);
            }

            /// <summary>
            /// Every entity is resolved to its lockable form before any lock changes. An
            /// unsupported type in the collection therefore throws before any entity has been
            /// modified.
            /// </summary>
            public void LockEntities(ICollection<DocObject> entities, bool locked)
            {
                var items = new List<IHasModificationLock>();
                foreach (var item in entities)
                {
                    IHasModificationLock lockable=null;
                    // A design body is locked through the nominal body of its shape's raw subject,
                    // not through the wrapper itself.
                    if (item is DesignBody)
                    {
                        lockable = NominalBody.GetNominalBody((item as DesignBody).Shape.RawSubject);
                    }
                    else if (item is DatumPlane)
                    {
                        var datumPlane = item as DatumPlane;
                        lockable = DatumPlane.Unwrap("datum", datumPlane);
                    }
                    else if (item is DatumPoint)
                    {
                        var datum = item as DatumPoint;
                        lockable = DatumPoint.Unwrap("datum", datum) as IHasModificationLock;
                    }
                    else if (item is DatumLine)
                    {
                        var datum = item as DatumLine;
                        lockable = DatumLine.Unwrap("datum", datum) as IHasModificationLock;
                    }
                    else if (item is CoordinateSystem)
                    {
                        var datum = item as CoordinateSystem;
                        lockable = CoordinateSystem.Unwrap("coordSys", datum);
                    }
                    else if (item is DesignCurve)
                    {
                        var curve = item as DesignCurve;
                        lockable = DesignCurve.Unwrap("designCurve", curve);
                    }
                    // Lockable stays null if the item is none of the listed types, or if a datum
                    // point or line does not unwrap to a lock holder.
                    if (null == lockable)
                    {
                        throw new Exception("Not a lockable entity");
                    }
                    items.Add(lockable);
                }

                // All lock changes are made inside one transaction and committed together.
                using (var tr = new Transaction())
                {
                    try
                    {
                        foreach (var item in items)
                        {
                            // Locking sets a weak modification lock; unlocking clears it to none.
                            item.ModificationLock =  locked ? ModificationLockType.Weak : ModificationLockType.None;
                        }

                        tr.Commit();
                    }
                    catch
                    {
                    }
                }
            }
        }
    };
}
