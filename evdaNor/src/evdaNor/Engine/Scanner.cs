namespace evdaNor.Engine
{
    /// <summary>
    /// Turret that keeps the base Turret's own firing: a Projectile down its row whenever an
    /// attackable enemy shares the row.
    /// </summary>
    class Scanner : Turret
    {
        public Scanner(Director d)
            : base(d)
        {
            texturePath = "Sprites//Turrets//Scanner";
            iconPath = texturePath;
            name = "Scanner";
        }
    }
}
