namespace VELVEMEX
{
    /// <summary>
    /// the object states
    /// </summary>
    internal enum ObjectStates
    {
        /// <summary>
        /// NONE is 0, so a fresh field means no pending operation.
        /// </summary>
        NONE = 0,
        NewObject = 1,
        EditObject = 2,
        DeleteObject = 3
    }
}
