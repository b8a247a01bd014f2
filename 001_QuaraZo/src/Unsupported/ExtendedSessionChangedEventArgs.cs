/*
 * Carries a completed command's name, its command type name and whether an undo step was added, as
 * serializable event data.
 */
namespace OblaLio.Api.V242.Unsupported
{
    using System;

    [Serializable]
    public class ExtendedSessionChangedEventArgs : EventArgs
    {
        public string Name { get; set; }
        public string CommandTypeName { get; set; }
        public bool UndoStepAdded { get; set; }
    }
}
