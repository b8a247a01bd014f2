namespace OblaLio.Api.V242
{
    internal class DrawingSheetStatic : RemoteStatic
    {
        private static DrawingSheetStatic instance;

        /// <summary>
        /// Static instance of the DrawingSheetStatic class.
        /// </summary>
        public static DrawingSheetStatic Instance
        {
            // Created on first access and reused afterwards.
            get { return instance ?? (instance = SingleCall.Create<DrawingSheetStatic>()); }
        }

        /// <summary>
        /// Creates a new drawing sheet with the given dimensions.
        /// </summary>
        /// <param name="doc">The document it will be created in.</param>
        /// <param name="width">The width of the new drawing sheet.</param>
        /// <param name="height">The height of the new drawing sheet.</param>
        /// <returns>The new drawing sheet.</returns>
        /// <exception cref="ArgumentException">Thrown when:
        /// <para>width or height are not positive</para></exception>
        public DrawingSheet Create(Document doc, double width, double height)
        {
            // Arguments are checked before any write access is requested, so a null doc or a
            // non-positive width or height throws without touching the document.
            Argument.ObjectIsNotNull("doc", doc);
            Argument.LengthIsPositive("width", width);
            Argument.LengthIsPositive("height", height);
            
            // The sheet is built with write access on the main thread, and the wrapped result of
            // the lambda is returned to the caller.
            return RemoteObject.Result<DrawingSheet>(RemoteObject.Access.Write, RemoteObject.UseThread.Main, () =>
            {
                return DrawingSheet.Wrap(OblaLio.Drawing.DrawingSheetFactory.CreateSimpleDrawingSheet(
                    OblaLio.Drawing.Drawing.DemandDrawing(Design.GetDesign(DocManager.Instance.GetContext(Document.Unwrap("doc", doc))))
                    , width, height));
            });
        }
    }
}
