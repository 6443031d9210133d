namespace evdaNor.Engine
{
    /// <summary>
    /// A BasicMob that moves at half speed with 10 health.
    /// </summary>
    class HeavyMob : BasicMob
    {
        public HeavyMob(Director d)
            : base(d)
        {
            texturePath = "Sprites//Mobs//HeavyMob";
            // BasicMob has already picked the direction, so only the size of the speed changes.
            xSpeed = xSpeed / 2;
            setHealth(10);
        }
    }
}
