namespace evdaNor.Engine
{
    /// <summary>
    /// A BasicMob that moves twice as fast with 3 health.
    /// </summary>
    class FastMob : BasicMob
    {
        public FastMob(Director d)
            : base(d)
        {
            texturePath = "Sprites//Mobs//FastMob";
            // BasicMob has already picked the direction, so only the size of the speed changes.
            xSpeed = xSpeed * 2;
            setHealth(3);
        }
    }
}
