namespace evdaNor.Engine
{
    /// <summary>
    /// Layer depths for sprites drawn in sorted batches.
    /// </summary>
    static class DrawingLayerDepths
    {
        public const float MID_DEPTH = 0.5f;
    }
}
