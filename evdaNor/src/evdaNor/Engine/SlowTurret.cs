namespace evdaNor.Engine
{
    /// <summary>
    /// Turret that fires a SlowBall down its row, as the cannon fires a PlasmaBall; the ball slows
    /// the enemy it hits instead of damaging it.
    /// </summary>
    class SlowTurret : Turret
    {
        public SlowTurret(Director d)
            : base(d)
        {
            texturePath = "Sprites//Turrets//SlowTurret";
            iconPath = texturePath;
            reloadSpeed = 1;
            name = "Slower";
        }

        public override void update()
        {
            if (gunTimer >= gunLimit)
            {
                fireSlowBall();
            }
            else
            {
                gunTimer = gunTimer + reloadSpeed;
            }

            checkCollisions();
        }

        private void fireSlowBall()
        {
            // The timer is reset only when a shot is actually fired.
            if (isEnemyThere())
            {
                MainData.soundBank.PlayCue("BasicTurretFire");
                SlowBall n = new SlowBall(director, position);
                n.load(director.getContent());
                director.addProjectile(n);
                gunTimer = 0;
            }
        }
    }
}
