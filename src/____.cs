namespace VELVEMEX
{
    #region MouseMode


    /// <summary>
    /// Represents the possible Mouse States
    /// </summary>
    internal enum MouseStates
    {
        /// <summary>
        /// Explicit values keep each state's integer fixed; NONE is 0 and so the default.
        /// </summary>
        NONE = 0,
        DOWN = 1,
        UP = 2,
        MOVE = 3,
        DBLECLICK = 4
    }

    /// <summary>
    /// Represents the selection states
    /// </summary>
    internal enum SelectTypes
    {
        /// <summary>
        /// OnNoSelected is 0, so an unset field reads as nothing selected.
        /// </summary>
        OnNoSelected = 0,
        OnShapeSelected = 1,
        OnPointSelected = 2,
        OnPaint = 3,
        OnMouseOn = 4
    }


    #endregion
}
