namespace evdaNor.Engine
{
    /// <summary>
    /// Neutral drawing values: no rotation, no offset, no scaling.
    /// </summary>
    static class MinimumThresholds
    {
        public const float MINIMUM_ROTATION = 0f;
        public const float NO_XPOS = 0f;
        public const float NO_YPOS = 0f;
        public const float NO_SCALE = 1f;
    }
}
