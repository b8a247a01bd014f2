/*
 * Holds a mutable, serializable pair of start and end values of any type, and accepts them in any
 * order.
 */
namespace OblaLio.Api.V242
{
    [System.Serializable]
    public struct Bounds<T>
    {
        /// <summary>
        /// Chaining to this() zeroes the auto-property backing fields, which a struct constructor
        /// needs before it can call their setters.
        /// </summary>
        public Bounds(
            T start,
            T end)
            : this()
        {
            this.Start = start;
            this.End = end;
        }

        public T Start { get; set; }
        public T End { get; set; }
    }
}
