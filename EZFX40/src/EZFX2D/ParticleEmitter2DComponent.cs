using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace EZFX_40.EZFX2D
{
	/// <summary>
	/// ParticleEmitter2DComponent creates an emitter that produces up to 255 of the same particle.
	/// </summary>
	/// <remarks>
  /// Sample
  /// <code>
  ///  private void CreateEmitter()
  ///  {
  ///   m_ParticleEmitter2D = new ParticleEmitter2DComponent(m_SpriteBatch, this, "Fire.xml", 1, BlendState.Additive);
  ///   
  ///   //later start effect
  ///   m_ParticleEmitter2D.AddParticles(new Vector2(200, 200));
  ///  }
  /// </code>
	/// </remarks>
	/// <seealso cref="ParticleEmitter2D"/>
  public class ParticleEmitter2DComponent : DrawableGameComponent
  {
    #region Members

    /// <summary>
    /// Does the real work; every public method here forwards to it, and every call is skipped while
    /// it is null.
    /// </summary>
    private ParticleEmitter2D m_ParticleEmitter2DBase;
    private Game m_game;
    private SpriteBatch m_spriteBatch;
    /// <summary>
    /// Additive unless the constructor is given another state; the value passed in always replaces
    /// this default.
    /// </summary>
    private BlendState m_blendState = BlendState.Additive;

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor that initializes an ParticleEmitter2DComponent
    /// </summary>
    /// <param name="spriteBatch">SpriteBatch to use for drawing</param>
    /// <param name="game">Game this component is to be added to</param>
    /// <param name="particleSettingsPath">Particle settings file to load for this emitter</param>
    /// <param name="effectInstances">Number of particle effect instances</param>
    /// <param name="blendState">BlendState to use for blending when drawing</param>
    public ParticleEmitter2DComponent(SpriteBatch spriteBatch, Game game, String particleSettingsPath, Int32 effectInstances, BlendState blendState)
      :
      base(game)
    {
      // The game is kept so Update can check it before calling the base update, and its Content
      // manager is used to load the settings.
      m_game = game;
      m_spriteBatch = spriteBatch;
      // This blend state is passed to SpriteBatch.Begin on every Draw.
      m_blendState = blendState;
      //add this to the components
      m_game.Components.Add(this);

      // Built with the game's Content manager, so the settings file and texture are resolved
      // through that content pipeline.
      m_ParticleEmitter2DBase = new ParticleEmitter2D(particleSettingsPath, effectInstances, m_game.Content);
      // The draw order is taken from the loaded emitter, so components with different draw orders
      // layer in that order.
      DrawOrder = m_ParticleEmitter2DBase.AdditiveDrawOrder;
    }
    #endregion

    #region Methods

    /// <summary>
    /// Causes the emitter to create a new wave of particles at the location specified
    /// </summary>
    /// <param name="where">World position at which particles should be emitted</param>
    public void AddParticles(Vector2 where)
    {
      if (m_ParticleEmitter2DBase != null)
      {
        // Emits one wave at a single point; the number of instances comes from the emitter's own
        // default.
        m_ParticleEmitter2DBase.AddParticles(where);
      }
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles at the location specified
    /// </summary>
    /// <param name="where">World position at which particles should be emitted</param>
    /// <param name="instancesPerFrame">Number of particle effect instances per wave</param>
    public void AddParticles(Vector2 where, Int32 instancesPerFrame)
    {
      if (m_ParticleEmitter2DBase != null)
      {
        // instancesPerFrame sets how many effect instances one call starts, independent of the
        // instance count given to the constructor.
        m_ParticleEmitter2DBase.AddParticles(where, instancesPerFrame);
      }
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles at the location at 360 degrees about the radius of the center of the circle
    /// </summary>
    /// <param name="Radius">Radius of the circle in pixels</param>
    /// <param name="origin">Center of the circle in world space</param>
    public void AddParticlesAboutCircle(float Radius, Vector2 origin)
    {
      // A single instance is the default for every shape overload without a count.
      AddParticlesAboutCircle(Radius, origin, 1);
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles in a 360 degree circle about the origin passed in
    /// </summary>
    /// <param name="Radius">Radius of the circle in pixels</param>
    /// <param name="origin">Center of the circle in world space</param>
    /// <param name="instancesPerFrame">Number of particle effect instances per wave</param>
    public void AddParticlesAboutCircle(float Radius, Vector2 origin, Int32 instancesPerFrame)
    {
      if (m_ParticleEmitter2DBase != null)
      {
        // Positions lie on the circle's edge; the Shared helper picks a random angle from 0 to 2π
        // in 0.01 steps.
        m_ParticleEmitter2DBase.AddParticlesAboutCircle(Radius, origin, instancesPerFrame);
      }
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles fill a 360 degree circle about the origin passed in
    /// </summary>
    /// <param name="Radius">Radius of the circle in pixels</param>
    /// <param name="origin">Center of the circle in world space</param>
    public void AddParticlesFillCircle(float Radius, Vector2 origin)
    {
      AddParticlesFillCircle(Radius, origin, 1);
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles fill a 360 degree circle about the origin passed in
    /// </summary>
    /// <param name="Radius">Radius of the circle in pixels</param>
    /// <param name="origin">Center of the circle in world space</param>
    /// <param name="instancesPerFrame">Number of particle effect instances per wave</param>
    public void AddParticlesFillCircle(float Radius, Vector2 origin, Int32 instancesPerFrame)
    {
      if (m_ParticleEmitter2DBase != null)
      {
        // Positions fall on a random radius between the origin and the edge, so particles cluster
        // toward the centre rather than spreading evenly by area.
        m_ParticleEmitter2DBase.AddParticlesFillCircle(Radius, origin, instancesPerFrame);
      }
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles in a half circle with an increasing angle
    /// </summary>
    /// <param name="Radius">Radius of the circle in pixels</param>
    /// <param name="origin">Center of the circle in world space</param>
    public void AddParticlesInHalfCircle(float Radius, Vector2 origin)
    {
      AddParticlesInHalfCircle(Radius, origin, 1);
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles in a half circle with an increasing angle
    /// </summary>
    /// <param name="Radius">Radius of the circle in pixels</param>
    /// <param name="origin">Center of the circle in world space</param>
    /// <param name="instancesPerFrame">Number of particle effect instances per wave</param>
    public void AddParticlesInHalfCircle(float Radius, Vector2 origin, Int32 instancesPerFrame)
    {
      if (m_ParticleEmitter2DBase != null)
      {
        // Only the angle range 0..π is used, which is the upper half in screen space, since y =
        // origin.Y − radius·cos(angle).
        m_ParticleEmitter2DBase.AddParticlesInHalfCircle(Radius, origin, instancesPerFrame);
      }
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles about the outside of the rectangle passed
    /// </summary>
    /// <param name="rectangle">Rectangle to use</param>
    public void AddParticlesAboutRectangle(Rectangle rectangle)
    {
      AddParticlesAboutRectangle(rectangle, 1);
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles about the outside of the rectangle passed
    /// </summary>
    /// <param name="rectangle">Rectangle to use</param>
    /// <param name="instancesPerFrame">Number of particle effect instances per wave</param>
    public void AddParticlesAboutRectangle(Rectangle rectangle, Int32 instancesPerFrame)
    {
      if (m_ParticleEmitter2DBase != null)
      {
        // Each particle picks one of the four edges at random with equal odds, so short edges get
        // as many particles as long ones.
        m_ParticleEmitter2DBase.AddParticlesAboutRectangle(rectangle, instancesPerFrame);
      }
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles inside the rectangle passed
    /// </summary>
    /// <param name="rectangle">Rectangle to use</param>
    public void AddParticlesFillRectangle(Rectangle rectangle)
    {
      AddParticlesFillRectangle(rectangle, 1);
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles inside the rectangle passed
    /// </summary>
    /// <param name="rectangle">Rectangle to use</param>
    /// <param name="instancesPerFrame">Number of particle effect instances per wave</param>
    public void AddParticlesFillRectangle(Rectangle rectangle, Int32 instancesPerFrame)
    {
      if (m_ParticleEmitter2DBase != null)
      {
        // Positions use integer steps, so a rectangle with zero width or height yields a point on
        // its left or top edge.
        m_ParticleEmitter2DBase.AddParticlesFillRectangle(rectangle, instancesPerFrame);
      }
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles in the line passed
    /// </summary>
    /// <param name="start">Starting position of the line</param>
    /// <param name="end">Ending position of the line</param>
    public void AddParticlesInLine(Vector2 start, Vector2 end)
    {
      AddParticlesInLine(start, end, 1);
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles in the line passed
    /// </summary>
    /// <param name="start">Starting position of the line</param>
    /// <param name="end">Ending position of the line</param>
    /// <param name="instancesPerFrame">Number of particle effect instances per wave</param>
    public void AddParticlesInLine(Vector2 start, Vector2 end, Int32 instancesPerFrame)
    {
      // Zero degrees means the line is used as given.
      AddParticlesInLine(start, end, 0, instancesPerFrame);
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles in the line passed
    /// </summary>
    /// <param name="start">Starting position of the line</param>
    /// <param name="end">Ending position of the line</param>
    /// <param name="rotationInDegrees">Angle to rotate the line around the start position in degrees</param>
    /// <param name="instancesPerFrame">Number of particle effect instances per wave</param>
    public void AddParticlesInLine(Vector2 start, Vector2 end, float rotationInDegrees, Int32 instancesPerFrame)
    {
      if (m_ParticleEmitter2DBase != null)
      {
        // The rotation turns the line about its start point, in degrees.
        m_ParticleEmitter2DBase.AddParticlesInLine(start, end, rotationInDegrees, instancesPerFrame);
      }
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles around the outside of an equilateral triangle
    /// </summary>
    /// <param name="p1">First point in world space</param>
    /// <param name="p2">Second point in world space</param>
    /// <param name="p3">Third point in world space</param>
    public void AddParticlesAboutTriangle(Vector2 p1, Vector2 p2, Vector2 p3)
    {
      AddParticlesAboutTriangle(p1, p2, p3, 1);
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles around the outside of an equilateral triangle
    /// </summary>
    /// <param name="p1">First point in world space</param>
    /// <param name="p2">Second point in world space</param>
    /// <param name="p3">Third point in world space</param>
    /// <param name="instancesPerFrame">Number of particle effect instances per wave</param>
    public void AddParticlesAboutTriangle(Vector2 p1, Vector2 p2, Vector2 p3, Int32 instancesPerFrame)
    {
      // Zero degrees means the triangle is used as given.
      AddParticlesAboutTriangle(p1, p2, p3, 0, instancesPerFrame);
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles around the outside of an equilateral and rotates it about the center
    /// </summary>
    /// <param name="p1">First point in world space</param>
    /// <param name="p2">Second point in world space</param>
    /// <param name="p3">Third point in world space</param>
    /// <param name="rotationInDegrees">Angle to rotate the triangle about the center in degrees</param>
    /// <param name="instancesPerFrame">Number of particle effect instances per wave</param>
    public void AddParticlesAboutTriangle(Vector2 p1, Vector2 p2, Vector2 p3, float rotationInDegrees, Int32 instancesPerFrame)
    {
      if (m_ParticleEmitter2DBase != null)
      {
        // Each edge is picked with equal odds whatever its length, so the vertices need not form
        // an equilateral triangle.
        m_ParticleEmitter2DBase.AddParticlesAboutTriangle(p1, p2, p3, rotationInDegrees, instancesPerFrame);
      }
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles around the inside of an equilateral triangle with the rotation
    /// </summary>
    /// <param name="p1">First point in world space</param>
    /// <param name="p2">Second point in world space</param>
    /// <param name="p3">Third point in world space</param>
    /// <param name="rotationInDegrees">Angle to rotate the triangle about the center in degrees</param>
    public void AddParticlesFillTriangle(Vector2 p1, Vector2 p2, Vector2 p3, float rotationInDegrees)
    {
      AddParticlesFillTriangle(p1, p2, p3, rotationInDegrees, 1);
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles around the inside of an equilateral triangle with the rotation
    /// </summary>
    /// <param name="p1">First point in world space</param>
    /// <param name="p2">Second point in world space</param>
    /// <param name="p3">Third point in world space</param>
    /// <param name="rotationInDegrees">Angle to rotate the triangle about the center in degrees</param>
    /// <param name="instancesPerFrame">Number of particle effect instances per wave</param>
    public void AddParticlesFillTriangle(Vector2 p1, Vector2 p2, Vector2 p3, float rotationInDegrees, Int32 instancesPerFrame)
    {
      if (m_ParticleEmitter2DBase != null)
      {
        // Points are chosen on a random edge and then pulled toward p1, so the spread is not
        // uniform over the area.
        m_ParticleEmitter2DBase.AddParticlesFillTriangle(p1, p2, p3, rotationInDegrees, instancesPerFrame);
      }
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles around the 360 degree radius of a dynamically rotating circle
    /// </summary>
    /// <param name="origin">The center of the circle in world space</param>
    /// <param name="rotationSpeed">Degrees the rotation advances for each instance</param>
    /// <param name="radius">The radius of the circle</param>
    /// <param name="distanceFromOrigin">How far each point is pushed out along the rotating angle</param>
    public void AddParticlesAboutRotatingCircle(Vector2 origin, float rotationSpeed, float radius, float distanceFromOrigin)
    {
      AddParticlesAboutRotatingCircle(origin, rotationSpeed, radius, distanceFromOrigin, 1);
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles around the 360 degree radius of a dynamically rotating circle
    /// </summary>
    /// <param name="origin">The center of the circle in world space</param>
    /// <param name="rotationSpeed">Degrees the rotation advances for each instance</param>
    /// <param name="radius">The radius of the circle</param>
    /// <param name="distanceFromOrigin">How far each point is pushed out along the rotating angle</param>
    /// <param name="instancesPerFrame">Number of particle effect instances per wave</param>
    public void AddParticlesAboutRotatingCircle(Vector2 origin, float rotationSpeed, float radius, float distanceFromOrigin, Int32 instancesPerFrame)
    {
      if (m_ParticleEmitter2DBase != null)
      {
        // The emitter keeps these values so the circle can rotate each update.
        m_ParticleEmitter2DBase.AddParticlesAboutRotatingCircle(origin, rotationSpeed, radius, distanceFromOrigin, instancesPerFrame);
      }
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles around the whole outline of a rectangle that dynamically rotates about the origin of the containing context
    /// </summary>
    /// <param name="rectangle">Rectangle to rotate</param>
    /// <param name="rotationSpeed">Degrees the rotation advances for each instance</param>
    /// <param name="distanceFromOrigin">distance from the center of the world</param>
    public void AddParticlesAboutRotatingRectangle(Rectangle rectangle, float rotationSpeed, float distanceFromOrigin)
    {
      AddParticlesAboutRotatingRectangle(rectangle, rotationSpeed, distanceFromOrigin, 1);
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles around the whole outline of a rectangle that dynamically rotates about the origin of the containing context
    /// </summary>
    /// <param name="rectangle">Rectangle to rotate</param>
    /// <param name="rotationSpeed">Degrees the rotation advances for each instance</param>
    /// <param name="distanceFromOrigin">distance from the center of the world</param>
    /// <param name="instancesPerFrame">Number of particle effect instances per wave</param>
    public void AddParticlesAboutRotatingRectangle(Rectangle rectangle, float rotationSpeed, float distanceFromOrigin, Int32 instancesPerFrame)
    {
      if (m_ParticleEmitter2DBase != null)
      {
        // Rotation is about the emitter's origin, at distanceFromOrigin away, not about the
        // rectangle's own centre.
        m_ParticleEmitter2DBase.AddParticlesAboutRotatingRectangle(rectangle, rotationSpeed, distanceFromOrigin, instancesPerFrame);
      }
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles around the outline of a triangle that dynamically rotates about the center
    /// </summary>
    /// <param name="p1">First point in world space</param>
    /// <param name="p2">Second point in world space</param>
    /// <param name="p3">Third point in world space</param>
    /// <param name="rotationSpeed">Degrees the triangle turns about p1 for each instance</param>
    /// <param name="incrementInDegrees">incrementInDegrees</param>
    /// <param name="distanceFromOrigin">distanceFromOrigin</param>
    public void AddParticlesAboutRotatingTriangle(Vector2 p1, Vector2 p2, Vector2 p3, float rotationSpeed, float incrementInDegrees, float distanceFromOrigin)
    {
      // A single instance is the default.
      AddParticlesAboutRotatingTriangle(p1, p2, p3, rotationSpeed, incrementInDegrees, distanceFromOrigin, 1);
    }

    /// <summary>
    /// Causes the emitter to create a new wave of particles around the outline of a triangle that dynamically rotates about the center
    /// </summary>
    /// <param name="p1">First point in world space</param>
    /// <param name="p2">Second point in world space</param>
    /// <param name="p3">Third point in world space</param>
    /// <param name="rotationSpeed">Degrees the triangle turns about p1 for each instance</param>
    /// <param name="incrementInDegrees">incrementInDegrees</param>
    /// <param name="distanceFromOrigin">distanceFromOrigin</param>
    /// <param name="instancesPerFrame">Number of particle effect instances per wave</param>
    public void AddParticlesAboutRotatingTriangle(Vector2 p1, Vector2 p2, Vector2 p3, float rotationSpeed, float incrementInDegrees, float distanceFromOrigin, Int32 instancesPerFrame)
    {
      if (m_ParticleEmitter2DBase != null)
      {
        // The emitter keeps these values for its rotation over later updates.
        m_ParticleEmitter2DBase.AddParticlesAboutRotatingTriangle(p1, p2, p3, rotationSpeed, incrementInDegrees, distanceFromOrigin, instancesPerFrame);
      }
    }

    /// <summary>
    /// Updates this emitter and all of its existing particles. Updates particle physics.
    /// </summary>
    /// <param name="gameTime">Snap shot of the current game time.</param>
    /// <seealso cref="Microsoft.Xna.Framework.GameComponent.Update"/>
    public override void Update(GameTime gameTime)
    {
      // With no emitter, nothing updates, including the base component.
      if (m_ParticleEmitter2DBase != null)
      {
        // Vector2.Zero is passed as the offset, so particle positions stay in the world space the
        // caller used when adding them.
        m_ParticleEmitter2DBase.UpdateBase(gameTime, Vector2.Zero);


        if (m_game != null)
        {
          base.Update(gameTime);
        }
      }
    }

    /// <summary>
    /// Draws particles.
    /// </summary>
    /// <param name="gameTime">Snap shot of the current game time.</param>
    /// <seealso cref="Microsoft.Xna.Framework.DrawableGameComponent.Draw"/>
    public override void Draw(GameTime gameTime)
    {
      if (m_ParticleEmitter2DBase != null)
      {
        // FrontToBack sorting lets each effect's layer depth order the sprites inside this batch.
        // Begin and End must pair within this method, so the batch must not already be open from
        // elsewhere.
        m_spriteBatch.Begin(SpriteSortMode.FrontToBack, m_blendState);

        // The emitter's texture field is passed by ref because DrawBase takes both arguments by
        // reference.
        m_ParticleEmitter2DBase.DrawBase(ref m_spriteBatch, ref m_ParticleEmitter2DBase.m_instanceTexture);

        m_spriteBatch.End();

        base.Draw(gameTime);
      }
    }
    #endregion
  }
}
