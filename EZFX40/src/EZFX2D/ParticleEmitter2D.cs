/*
 * Pools a fixed set of 2D particles, spawns them at points picked on or inside shapes, advances
 * them each frame and draws the active ones with a SpriteBatch. The pool holds effect instances
 * times the settings' maximum particle count. CreateParticles builds it, reached through
 * Initialize, InitializeAndLoadContent (which the path-taking constructor calls) or
 * ResetEffectCount, and spawning before that throws. Spawn methods pick a point through Shared
 * helpers, draw a particle count from the settings, and take particles from the free queue,
 * stopping silently when it is empty. UpdateBase applies the settings' velocity, deviation and
 * gravity values per particle, calls Particle.Update, and returns particles that went inactive to
 * the queue, while spawning, updating and drawing all read the same ParticleSettings object.
 */
namespace EZFX_40.EZFX2D
{
    #region Using Statements

        using EZFX_40.SharedCode;
        using System;
        using System.Collections.Generic;
        using Microsoft.Xna.Framework;
        using Microsoft.Xna.Framework.Content;
        using Microsoft.Xna.Framework.Graphics;

    #endregion

    public class ParticleEmitter2D
    {        
        #region Constants & Internal Vars

            private const float mTwoPI = MathHelper.TwoPi;
            private const float mPI = MathHelper.Pi;
            /// <summary>
            /// Turns the deviation value into half that angle in radians: 90 times Pi/360 gives
            /// about 0.785 (45 degrees), so PickDeviatedDirection spreads a heading by 45 degrees
            /// either side, 90 degrees in total.
            /// </summary>
            private const float mPIDiv360 = MathHelper.Pi / 360f;
            /// <summary>
            /// Texture loaded by InitializeAndLoadContent and drawn by the one-argument Draw; the
            /// other initialization paths leave it null.
            /// </summary>
            internal Texture2D m_instanceTexture = null;

            /// <summary>
            /// Number of effect copies the pool is sized for; CreateParticles multiplies it by the
            /// settings' maximum particle count.
            /// </summary>
            private int m_effectInstances = 1;
            private ParticleSettings m_settings = null;

            private Random mRandom = new Random();
            /// <summary>
            /// Accumulated angle in radians shared by all three rotating spawn methods; it persists
            /// between calls, so successive spawns keep advancing around the turn.
            /// </summary>
            private float m_rotationAngle = 0;

            /// <summary>
            /// Set to true by CreateParticles once a non-empty pool exists and never set back to
            /// false, so a later zero-sized rebuild keeps the earlier value.
            /// </summary>
            private bool m_Initialized = false;
            private Particle[] m_particles = null;            
            
            //We maintain a queue of free particles so that we can
            //easily record the indices of all available particles
            private Queue<Particle> freeParticles;

        #endregion

        #region Properties

            /// <summary>
            /// Reads the queue directly, so it only has meaning once the pool has been built.
            /// </summary>
            public int FreeParticleCount
            {
                get { return this.freeParticles.Count; }
            }

            public bool Initalized
            {
                get { return m_Initialized; }
            }

            public ParticleSettings Settings
            {
                get { return m_settings; }
            }

            public int AlphaBlendDrawOrder = 100;
            public int AdditiveDrawOrder = 200;

            /// <summary>
            /// Exposes the whole pool, inactive entries included.
            /// </summary>
            internal Particle[] Particles
            {
                get { return m_particles; }
            }

            /// <summary>
            /// Builds a new list on every read by scanning the full pool, so its cost grows with
            /// pool size rather than with the number of live particles.
            /// </summary>
            internal List<Particle> ActiveParticles
            {
                get
                {
                    List<Particle> activeParticles = new List<Particle>();

                    for (int i = 0; i < this.m_particles.Length; i++)
                    {
                        if (this.m_particles[i].m_active)
                            activeParticles.Add(this.m_particles[i]);
                    }

                    return activeParticles;
                }
            }

            /// <summary>
            /// Reports pool capacity, not live particles: 3 instances with a maximum of 50 give 150
            /// whatever is active, and 0 before the pool is built.
            /// </summary>
            public int ParticleCount
            {
                get 
                {
                    if (m_particles == null)
                        return 0;

                    return m_particles.Length;
                }
            }

        #endregion

        #region Constructors

            /// <summary>
            /// Only stores the settings and instance count; Initialize or InitializeAndLoadContent
            /// must follow before any spawn, and Update and Draw do nothing until then.
            /// </summary>
            public ParticleEmitter2D(ParticleSettings particleSettings2D, int effectInstances)
            {
                m_settings = particleSettings2D;
                m_effectInstances = effectInstances;
            }

            public ParticleEmitter2D(string particleSettingsPath, int effectInstances, ContentManager content)
            {
                // Loads the settings asset through the content manager and then fully initializes,
                // so this emitter can spawn right after construction.
                m_settings = content.Load<ParticleSettings>(particleSettingsPath);
                m_effectInstances = effectInstances;
                InitializeAndLoadContent(content);
            }

        #endregion

        #region Public Methods / Initialization

            /// <summary>
            /// Rebuilds the pool at the new size, discarding every live particle and the old free
            /// queue; the forced collection then reclaims the dropped arrays at once.
            /// </summary>
            public void ResetEffectCount(int howManyEffects)
            {
                m_effectInstances = howManyEffects;
                m_particles = null;
                freeParticles = null;
                this.CreateParticles();
                System.GC.Collect();
            }

            private void CreateParticles()
            {
                //Instead of just burning through memory by generating new particles all the time
                //we'll create a set of available particles ready for use elsewhere in the application.
                m_particles = new Particle[m_effectInstances * m_settings.m_maxNumParticles];
                // The queue gets the same capacity and, below, every new particle, so right after
                // a build the whole pool is free: 4 instances with a maximum of 100 give 400 free
                // particles.
                freeParticles = new Queue<Particle>(m_effectInstances * m_settings.m_maxNumParticles);

                //For each particle that we are creating, we populate it with default information
                for (int i = 0; i < m_particles.Length; i++)
                {
                    m_particles[i] = new Particle();
                    freeParticles.Enqueue(m_particles[i]);
                }

                // An empty pool, from zero instances or a zero maximum, leaves m_Initialized
                // unchanged, so spawning throws if it was never set before.
                if (m_particles.Length > 0
                    && freeParticles != null)
                {
                    m_Initialized = true;
                }
            }

            /// <summary>
            /// Method used to initialize a particle Emitter instance
            /// </summary>
            public void Initialize()
            {
                // Builds the pool without a texture, so the origin stays whatever the settings
                // already hold.
                this.CreateParticles();
            }

            /// <summary>
            /// Method used to initialize a particle Emitter instance
            /// </summary>
            /// <param name="texture">A reference to the texture that will be used.</param>
            public void Initialize(ref Texture2D texture)
            {
                this.CreateParticles();

                // Only a zero origin is replaced, so an origin set in the settings wins; integer
                // division centres it, a 33x20 texture giving (16,10). The change is written into
                // the settings object itself, so anything else holding it sees the new origin.
                if (texture != null && m_settings.m_origin == Vector2.Zero)
                {
                    m_settings.m_origin.X = texture.Width / 2;
                    m_settings.m_origin.Y = texture.Height / 2;
                }
            }

            /// <summary>
            /// Method used to initialize a particle Emitter instance, and to load content.
            /// </summary>
            /// <param name="Content">The Content Manager instance reference.</param>
            public void InitializeAndLoadContent(ContentManager Content)
            {
                //This is necessary becasue XNA will not find this resource with stupid hardpaths like this.
                if (Settings.m_TextureFilename.StartsWith(@".\"))
                {
                    // Substring(2) removes the leading dot and backslash. A path of .\fx\spark becomes
                    // fx\spark.
                    Settings.m_TextureFilename = Settings.m_TextureFilename.Substring(2, Settings.m_TextureFilename.Length - 2);
                }

                // Loaded before the pool is built so that the origin step below can read its size.
                this.m_instanceTexture = Content.Load<Texture2D>(Settings.m_TextureFilename);

                this.CreateParticles();

                // Same centring rule as Initialize(ref Texture2D), applied with the texture just
                // loaded.
                if (m_instanceTexture != null && m_settings.m_origin == Vector2.Zero)
                {
                    m_settings.m_origin.X = m_instanceTexture.Width / 2;
                    m_settings.m_origin.Y = m_instanceTexture.Height / 2;
                }
            }

            /// <summary>
            /// Returns every particle to the free state without reallocating; the queue is cleared
            /// first so no particle is queued twice, and each one is parked at (-1000, -1000).
            /// </summary>
            public void ResetParticles()
            {
                this.freeParticles.Clear();

                for (int i = 0; i < m_particles.Length; i++)
                {
                    m_particles[i].m_active = false;
                    m_particles[i].m_position.X = -1000;
                    m_particles[i].m_position.Y = -1000;

                    freeParticles.Enqueue(m_particles[i]);
                }
            }

        #endregion

        #region Public Methods - Spawn Particles

            /// <summary>
            /// Shared by all spawn methods: throws until the pool exists, then takes up to
            /// numParticles from the free queue; asking for 30 with 12 free spawns 12 and drops the
            /// rest silently.
            /// </summary>
            private void InitParticles(int numParticles, Vector2 where)
            {
                if (!Initalized)
                    throw new Exception("Initalize and LoadContent must be called prior to calling this method.");
                
                for (int i = 0; i < numParticles && freeParticles.Count > 0; i++)
                {
                    Particle particle = freeParticles.Dequeue();
                    InitializeParticle(ref particle, where);
                }
            }

            public void AddParticles(Vector2 where)
            {
                AddParticles(where, 1);
            }

            /// <summary>
            /// Each iteration draws a fresh particle count between the settings' minimum and
            /// maximum, all at the same point, so instancesPerFrame of 3 spawns three batches at
            /// where.
            /// </summary>
            public void AddParticles(Vector2 where, int instancesPerFrame)
            {
                for (int counter = 0; counter < instancesPerFrame; counter++)
                {
                    int numParticles = Shared.Random.Next(m_settings.m_minNumParticles, m_settings.m_maxNumParticles);
                    InitParticles(numParticles, where);
                }
            }

            public void AddParticlesAboutCircle(float Radius, Vector2 origin)
            {
                AddParticlesAboutCircle(Radius, origin, 1);
            }

            /// <summary>
            /// Each iteration picks a new point on the circle edge through Shared, so the batches
            /// spread around the rim.
            /// </summary>
            public void AddParticlesAboutCircle(float Radius, Vector2 origin, int instancesPerFrame)
            {
                for (int counter = 0; counter < instancesPerFrame; counter++)
                {
                    Vector2 spawnPoint = Shared.GetRandomPositionOnCircle(Radius, origin);
                    int numParticles = Shared.Random.Next(m_settings.m_minNumParticles, m_settings.m_maxNumParticles);
                    InitParticles(numParticles, spawnPoint);
                }
            }

            public void AddParticlesFillCircle(float Radius, Vector2 origin)
            {
                AddParticlesFillCircle(Radius, origin, 1);
            }

            /// <summary>
            /// Unlike the About variant, points come from anywhere inside the circle.
            /// </summary>
            public void AddParticlesFillCircle(float Radius, Vector2 origin, int instancesPerFrame)
            {
                for (int counter = 0; counter < instancesPerFrame; counter++)
                {
                    Vector2 spawnPoint = Shared.GetRandomPositionWithinCircle(Radius, origin);
                    int numParticles = Shared.Random.Next(m_settings.m_minNumParticles, m_settings.m_maxNumParticles);
                    InitParticles(numParticles, spawnPoint);
                }
            }

            public void AddParticlesInHalfCircle(float Radius, Vector2 origin)
            {
                AddParticlesInHalfCircle(Radius, origin, 1);
            }

            /// <summary>
            /// Same batch pattern as the full-circle methods, with points taken from the
            /// half-circle helper in Shared.
            /// </summary>
            public void AddParticlesInHalfCircle(float Radius, Vector2 origin, int instancesPerFrame)
            {
                for (int counter = 0; counter < instancesPerFrame; counter++)
                {
                    Vector2 spawnPoint = Shared.GetRandomPositionOnHalfCircle(Radius, origin);
                    int numParticles = Shared.Random.Next(m_settings.m_minNumParticles, m_settings.m_maxNumParticles);
                    InitParticles(numParticles, spawnPoint);
                }
            }

            public void AddParticlesAboutRectangle(Rectangle rectangle)
            {
                AddParticlesAboutRectangle(rectangle, 1);
            }

            /// <summary>
            /// One point on the rectangle outline per batch, as picked by Shared.
            /// </summary>
            public void AddParticlesAboutRectangle(Rectangle rectangle, int instancesPerFrame)
            {
                for (int counter = 0; counter < instancesPerFrame; counter++)
                {
                    Vector2 spawnPoint = Shared.GetRandomPositionOnRectangle(rectangle);
                    int numParticles = Shared.Random.Next(m_settings.m_minNumParticles, m_settings.m_maxNumParticles);
                    InitParticles(numParticles, spawnPoint);
                }
            }

            public void AddParticlesFillRectangle(Rectangle rectangle)
            {
                AddParticlesFillRectangle(rectangle, 1);
            }

            /// <summary>
            /// Points come from inside the rectangle, one per batch.
            /// </summary>
            public void AddParticlesFillRectangle(Rectangle rectangle, int instancesPerFrame)
            {
                for (int counter = 0; counter < instancesPerFrame; counter++)
                {
                    Vector2 spawnPoint = Shared.GetRandomPositionWithinRectangle(rectangle);
                    int numParticles = Shared.Random.Next(m_settings.m_minNumParticles, m_settings.m_maxNumParticles);
                    InitParticles(numParticles, spawnPoint);
                }
            }

            public void AddParticlesInLine(Vector2 start, Vector2 end)
            {
                AddParticlesInLine(start, end, 1);
            }

            public void AddParticlesInLine(Vector2 start, Vector2 end, int instancesPerFrame)
            {
                AddParticlesInLine(start, end, 0.0f, instancesPerFrame);
            }

            /// <summary>
            /// Only a positive rotation is applied; zero or negative values leave the line as
            /// given.
            /// </summary>
            public void AddParticlesInLine(Vector2 start, Vector2 end, float rotationInDegrees, int instancesPerFrame)
            {
                for (int counter = 0; counter < instancesPerFrame; counter++)
                {
                    if (rotationInDegrees > 0)
                    {
                        // The result replaces end, so with several instances each later iteration
                        // starts from the already offset point rather than from the caller's end.
                        end = Shared.CalculateOffsetDestinationFromOriginByRotation(start, end, rotationInDegrees);
                    }

                    Vector2 spawnPoint = Shared.GetRandomPositionBetweenTwoPoints(start, end);
                    int numParticles = Shared.Random.Next(m_settings.m_minNumParticles, m_settings.m_maxNumParticles);
                    InitParticles(numParticles, spawnPoint);
                }
            }

            public void AddParticlesAboutTriangle(Vector2 p1, Vector2 p2, Vector2 p3)
            {
                AddParticlesAboutTriangle(p1, p2, p3, 1);
            }

            public void AddParticlesAboutTriangle(Vector2 p1, Vector2 p2, Vector2 p3, int instancesPerFrame)
            {
                AddParticlesAboutTriangle(p1, p2, p3, 0.0f, instancesPerFrame);
            }

            /// <summary>
            /// p1 stays fixed as the pivot; p2 and p3 are replaced by their offset positions, and
            /// as with the line these offsets build on each other when instancesPerFrame exceeds 1.
            /// </summary>
            public void AddParticlesAboutTriangle(Vector2 p1, Vector2 p2, Vector2 p3, float rotationInDegrees, int instancesPerFrame)
            {
                for (int counter = 0; counter < instancesPerFrame; counter++)
                {
                    if (rotationInDegrees > 0)
                    {
                        p2 = Shared.CalculateOffsetDestinationFromOriginByRotation(p1, p2, rotationInDegrees);
                        p3 = Shared.CalculateOffsetDestinationFromOriginByRotation(p1, p3, rotationInDegrees);
                    }

                    Vector2 spawnPoint = Shared.GetRandomPositionOnTriangle(p1, p2, p3);
                    int numParticles = Shared.Random.Next(m_settings.m_minNumParticles, m_settings.m_maxNumParticles);
                    InitParticles(numParticles, spawnPoint);
                }
            }

            public void AddParticlesFillTriangle(Vector2 p1, Vector2 p2, Vector2 p3, float rotationInDegrees)
            {
                AddParticlesFillTriangle(p1, p2, p3, rotationInDegrees, 1);
            }

            /// <summary>
            /// Same pivot and build-up rule as AddParticlesAboutTriangle, but points come from
            /// inside the triangle.
            /// </summary>
            public void AddParticlesFillTriangle(Vector2 p1, Vector2 p2, Vector2 p3, float rotationInDegrees, int instancesPerFrame)
            {
                for (int counter = 0; counter < instancesPerFrame; counter++)
                {
                    if (rotationInDegrees > 0)
                    {
                        p2 = Shared.CalculateOffsetDestinationFromOriginByRotation(p1, p2, rotationInDegrees);
                        p3 = Shared.CalculateOffsetDestinationFromOriginByRotation(p1, p3, rotationInDegrees);
                    }

                    Vector2 spawnPoint = Shared.GetRandomPositionWithinTriangle(p1, p2, p3);
                    int numParticles = Shared.Random.Next(m_settings.m_minNumParticles, m_settings.m_maxNumParticles);
                    InitParticles(numParticles, spawnPoint);
                }
            }

            public void AddParticlesAboutRotatingCircle(Vector2 origin, float rotationSpeed, float radius, float distanceFromOrigin)
            {
                AddParticlesAboutRotatingCircle(origin, rotationSpeed, radius, distanceFromOrigin, 1);
            }

            /// <summary>
            /// The base point lies on the circle edge and is then pushed distanceFromOrigin along a
            /// direction derived from the shared rotation angle.
            /// </summary>
            public void AddParticlesAboutRotatingCircle(Vector2 origin, float rotationSpeed, float radius, float distanceFromOrigin, int instancesPerFrame)
            {
                for (int counter = 0; counter < instancesPerFrame; counter++)
                {
                    Vector2 spawnPoint = Shared.GetRandomPositionOnCircle(radius, origin);
                    // Each iteration advances the shared angle: a rotationSpeed of 6 adds about
                    // 0.105 radians, so a full turn takes 60 batches, counted across any number of
                    // calls.
                    m_rotationAngle += MathHelper.ToRadians(rotationSpeed);
                    spawnPoint = Shared.CalculateDestinationFromOriginForVelocityAndDistance(spawnPoint, Shared.CalculateVelocityFromAngle(m_rotationAngle), distanceFromOrigin);

                    int numParticles = Shared.Random.Next(m_settings.m_minNumParticles, m_settings.m_maxNumParticles);
                    InitParticles(numParticles, spawnPoint);
                }
            }

            public void AddParticlesAboutRotatingRectangle(Rectangle rectangle, float rotationSpeed, float distanceFromOrigin)
            {
                AddParticlesAboutRotatingRectangle(rectangle, rotationSpeed, distanceFromOrigin, 1);
            }

            /// <summary>
            /// The base point comes from inside the rectangle before the rotating push is applied.
            /// </summary>
            public void AddParticlesAboutRotatingRectangle(Rectangle rectangle, float rotationSpeed, float distanceFromOrigin, int instancesPerFrame)
            {
                for (int counter = 0; counter < instancesPerFrame; counter++)
                {
                    Vector2 spawnPoint = Shared.GetRandomPositionWithinRectangle(rectangle);
                    m_rotationAngle += MathHelper.ToRadians(rotationSpeed);
                    spawnPoint = Shared.CalculateDestinationFromOriginForVelocityAndDistance(spawnPoint, Shared.CalculateVelocityFromAngle(m_rotationAngle), distanceFromOrigin);

                    int numParticles = Shared.Random.Next(m_settings.m_minNumParticles, m_settings.m_maxNumParticles);
                    InitParticles(numParticles, spawnPoint);
                }
            }

            public void AddParticlesAboutRotatingTriangle(Vector2 p1, Vector2 p2, Vector2 p3, float rotationSpeed, float incrementInDegrees, float distanceFromOrigin)
            {
                AddParticlesAboutRotatingTriangle(p1, p2, p3, rotationSpeed, incrementInDegrees, distanceFromOrigin, 1);
            }

            /// <summary>
            /// Two separate rotations: rotationSpeed, when positive, offsets p2 and p3 about p1 and
            /// builds up like the fixed-triangle methods, while incrementInDegrees advances the
            /// shared angle that pushes the spawn point outward by distanceFromOrigin.
            /// </summary>
            public void AddParticlesAboutRotatingTriangle(Vector2 p1, Vector2 p2, Vector2 p3, float rotationSpeed, float incrementInDegrees, float distanceFromOrigin, int instancesPerFrame)
            {
                for (int counter = 0; counter < instancesPerFrame; counter++)
                {
                    if (rotationSpeed > 0)
                    {
                        p2 = Shared.CalculateOffsetDestinationFromOriginByRotation(p1, p2, rotationSpeed);
                        p3 = Shared.CalculateOffsetDestinationFromOriginByRotation(p1, p3, rotationSpeed);
                    }

                    Vector2 spawnPoint = Shared.GetRandomPositionOnTriangle(p1, p2, p3);
                    m_rotationAngle += MathHelper.ToRadians(incrementInDegrees);
                    spawnPoint = Shared.CalculateDestinationFromOriginForVelocityAndDistance(spawnPoint, Shared.CalculateVelocityFromAngle(m_rotationAngle), distanceFromOrigin);

                    int numParticles = Shared.Random.Next(m_settings.m_minNumParticles, m_settings.m_maxNumParticles);
                    InitParticles(numParticles, spawnPoint);
                }
            }

            /// <summary>
            /// Initialize a particle about various within a parameter
            /// using min/max values are defined in the particle.
            /// </summary>
            /// <param name="p">The particle being initalized</param>
            /// <param name="where">The spot that the instance will be initalized about.</param>
            private void InitializeParticle(ref Particle p, Vector2 where)
            {
                //Randomly calculate the velocity, based upon the random range for velocity.
                float speed = Shared.RandomF(m_settings.m_minSpeed, m_settings.m_maxSpeed);

                //Randomly calculate the lifespan of a particle based upon it's random range for a life span.
                float life = Shared.RandomF(m_settings.m_minLifetime, m_settings.m_maxLifetime);

                //Randomly calculate the size of a particle based upon the random range for scaling.
                float scale = Shared.RandomF(m_settings.m_minScale, m_settings.m_maxScale);
                // Scale decay is drawn per particle, so particles from one batch shrink at
                // different rates.
                float scaleDecay = Shared.RandomF(m_settings.m_minScaleDecay, m_settings.m_maxScaleDecay);

                //Randomly calculate the rotation speed of the particle based upon the random range for rotation.
                float rotationSpeed = Shared.RandomF(m_settings.m_minRotationSpeed, m_settings.m_maxRotationSpeed);

                // The spawn point and the five drawn values go to Particle.Initialize together
                // with the settings, passed by reference.
                p.Initialize(where, speed, life, scale, scaleDecay, rotationSpeed, ref m_settings);
            }

            /// <summary>
            /// Draws an angle over a full turn and returns a vector of length randomizeIntensity in
            /// that direction: intensity 3 at angle Pi/2 gives roughly (0, 3).
            /// </summary>
            private Vector2 PickRandomDirection(float randomizeIntensity)
            {
                float directionAngle = Shared.RandomF(0, mTwoPI);
                return new Vector2((float)System.Math.Cos(directionAngle), (float)System.Math.Sin(directionAngle)) * randomizeIntensity;
            }

            /// <summary>
            /// Turns the particle's velocity by a random amount while keeping its speed; it acts
            /// only when GetCurrentLifeValueIndexed returns true for the settings' deviation
            /// values, and that call also supplies the deviation amount.
            /// </summary>
            private void PickDeviatedDirection(ref Particle particle)
            {
                float deviation = 0.0f;
                if (particle.GetCurrentLifeValueIndexed(ref particle.m_lastVelocityDeviationIndex,
                    ref deviation, ref m_settings.m_VelocityDeviation))
                {
                    double angle;

                    deviation *= mPIDiv360;

                    // Atan2 gives the current heading in -Pi to Pi, and the new heading is drawn
                    // within the deviation on either side, so a deviation value of 90 allows up to
                    // 0.785 radians each way.
                    angle = Math.Atan2(particle.m_velocity.Y, particle.m_velocity.X);                   
                    angle = Shared.RandomD(angle - deviation, angle + deviation);

                    // A heading below zero or past a full turn is shifted once by 2Pi, and cos and
                    // sin give the same direction either way.
                    if (angle > mTwoPI)
                    {
                       angle -= mTwoPI;
                    }
                    else if (angle < 0)
                    {
                       angle += mTwoPI;
                    }

                    Vector2 direction = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
                    // The unit direction is scaled by the old speed, so only the heading changes:
                    // a velocity of (3,4) keeps its length of 5.
                    Vector2.Multiply(ref direction, particle.m_velocity.Length(), out particle.m_velocity);
                }
            }

        #endregion

        #region Update / Draw

            /// <summary>
            /// An abbreviated version of the Update() method.
            /// </summary>
            /// <param name="gameTime">Game timeframe.</param>
            public virtual void Update(GameTime gameTime)
            {
                // A zero offset means particles are not shifted this frame.
                UpdateBase(gameTime, Vector2.Zero);
            }

            /// <summary>
            /// Updates the emitter controller and it's children
            /// </summary>
            /// <param name="gameTime">Game timeframe.</param>
            /// <param name="amountToMove">If desired, the amount the emitter should move this frame.</param>
            public virtual void Update(GameTime gameTime, Vector2 amountToMove)
            {
                UpdateBase(gameTime, amountToMove);
            }

            /// <summary>
            /// Moves particles by the emitter's displacement: current (110,50) and previous
            /// (100,50) give (10,0), shifting every active particle 10 units right.
            /// </summary>
            public virtual void Update(GameTime gameTime, Vector2 currentPosition, Vector2 previousPosition)
            {
                Vector2 posOffset;
                Vector2.Subtract(ref currentPosition, ref previousPosition, out posOffset);

                UpdateBase(gameTime, posOffset);
            }

            /// <summary>
            /// Touches only active particles. The settings' velocity values are read first so the
            /// deviation step turns this frame's velocity, then come the gravity values, then
            /// Particle.Update with the frame's elapsed seconds.
            /// </summary>
            internal void UpdateBase(GameTime gameTime, Vector2 amountToMove)
            {
                if (m_particles == null)
                    return;

                // Elapsed game time in seconds, about 0.0167 at 60 frames per second, handed to
                // each particle's Update.
                float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;

                for (int i = 0; i < m_particles.Length; i++)
                {
                    if (m_particles[i].m_active)
                    {
                        //Calculate the velocity of this particle instance based upon any modifiers.
                        m_particles[i].GetCurrentLifeValueIndexed(ref m_particles[i].m_lastVelocityXIndex,
                            ref m_particles[i].m_velocity.X, ref m_settings.m_VelocityX);
                        m_particles[i].GetCurrentLifeValueIndexed(ref m_particles[i].m_lastVelocityYIndex,
                            ref m_particles[i].m_velocity.Y, ref m_settings.m_VelocityY);
                        this.PickDeviatedDirection(ref m_particles[i]);

                        //Calculate the gravity for this particle instance based upon any modifiers.
                        m_particles[i].GetCurrentLifeValueIndexed(ref m_particles[i].m_lastGravityXIndex,
                            ref m_particles[i].m_gravity.X, ref m_settings.m_GravityX);
                        m_particles[i].GetCurrentLifeValueIndexed(ref m_particles[i].m_lastGravityYIndex,
                            ref m_particles[i].m_gravity.Y, ref m_settings.m_GravityY);

                        //Tell the particle instance that we want to update it based upon the physics computed in this method.
                        m_particles[i].Update(seconds, ref m_settings);

                        //If the particle is inactive, we'll want to return it to the free queue.
                        if (!m_particles[i].m_active)
                        {
                            // A particle that went inactive during its Update rejoins the free
                            // queue this same frame and can be reused by the next spawn call.
                            freeParticles.Enqueue(m_particles[i]);
                        }

                        //A relative offset amount from a specific position. This way the particle emitter can keep particles
                        //relatively close to their emitter, in the event that the emitter is moving. Calculate the result and
                        //store in the instance itself.
                        if (amountToMove != Vector2.Zero)
                        {
                            // The shift runs after Update, and also for a particle that turned
                            // inactive this frame, because it sits inside the outer active check.
                            Vector2.Add(ref m_particles[i].m_position, ref amountToMove, out m_particles[i].m_position);
                        }
                    }
                }
            }

            /// <summary>
            /// A simplified version of the draw call. Used a prebuilt Texture2D reference,
            /// and draws only the particles in the shared emitter pool.
            /// </summary>
            /// <param name="spriteBatch">A reference to the Sprite Batch Instance, must use Additive and Depth Render, prebegun.</param>
            public virtual void Draw(ref SpriteBatch spriteBatch)
            {
                // Draws with the texture loaded by InitializeAndLoadContent; after the other
                // initialization paths the overload that takes a texture supplies one instead.
                DrawBase(ref spriteBatch, ref m_instanceTexture);
            }

            /// <summary>
            /// Redraws the object in question. Pass in a spritebatch instance and a reference to the texture we wish to use.
            /// </summary>
            /// <param name="spriteBatch">The Sprite Batch Instance, must be initialized additive, and some spritedepth.</param>
            /// <param name="texture">The texture to use for the particles.</param>
            public virtual void Draw(ref SpriteBatch spriteBatch, ref Texture2D texture)
            {
                DrawBase(ref spriteBatch, ref texture);
            }

            /// <summary>
            /// Each active particle is drawn whole (null source rectangle) at its own position,
            /// colour, rotation and scale, with the origin and layer depth shared from the
            /// settings, so all particles of one emitter sit at one depth.
            /// </summary>
            internal void DrawBase(ref SpriteBatch spriteBatch, ref Texture2D texture)
            {
                if (m_particles == null)
                    return;

                //Iterate through all particles, if particles is not null..
                for (int i = 0; i < m_particles.Length; i++)
                {
                    //Check to see if the current particle is active or not..
                    if (m_particles[i].m_active)
                    {
                        //If so, then render it using the runtime data of that particle.
                        spriteBatch.Draw(texture, m_particles[i].m_position, null, m_particles[i].m_color,
                            m_particles[i].m_rotation, m_settings.m_origin, m_particles[i].m_scale, SpriteEffects.None,
                            m_settings.m_LayerDepth);
                    }
                }
            }

        #endregion      
    }
}
