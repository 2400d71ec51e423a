namespace GALVETIX.Common.WPF.Helpers
{
    /// <summary>
    /// Values are explicit and non-sequential; NONE is 0. Keep the numbers when editing.
    /// </summary>
    public enum FrameElement
    {
        NONE,
        /// <summary>Not part of the frame (HTCLIENT): no resize handling.</summary>
        Content = 1,
        TOP = 12,
        LEFT = 10,
        RIGHT = 11,
        BOTTOM = 15,
        TOPLEFT = 13,
        TOPRIGHT = 14,
        BOTTOMLEFT = 16,
        BOTTOMRIGHT = 17
    }
}
