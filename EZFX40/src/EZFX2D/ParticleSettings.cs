using System;

namespace EZFX_40.EZFX2D
{
	/// <summary>
	/// Plain settings for one effect, read by Particle for colour and alpha. Each keyed array holds
	/// (normalized time 0..1, value) pairs; the shown lookups pick the last key whose time the
	/// particle has already passed, so keys should be listed in rising time order. A key at time 0
	/// only takes effect once some time has elapsed, because the comparison is strictly greater
	/// than. Colour values are cast to a byte, so they should stay within 0..255.
	/// </summary>
	public class ParticleSettings
	{
		#region Variables

		/// <summary>
		/// Texture filename that is loaded for the particles
		/// </summary>
		public string m_TextureFilename;
		/// <summary>
		/// Minimum lifetime of each particle
		/// </summary>
		public float m_minLifetime = 0.2f;
		/// <summary>
		/// Maximum lifetime of each particle
		/// </summary>
		public float m_maxLifetime = 0.2f;
		/// <summary>
		/// Minimum instances
		/// </summary>
		public int m_minNumParticles = 1;
		/// <summary>
		/// Maximum instances
		/// </summary>
		public int m_maxNumParticles = 1;
		/// <summary>
		/// Minimum rotation speed
		/// </summary>
		public float m_minRotationSpeed = -(float)Math.PI / 4;
		/// <summary>
		/// Maximum rotation speed
		/// </summary>
		public float m_maxRotationSpeed = (float)Math.PI / 4;
		/// <summary>
		/// The minimum initial scale of the particle
		/// </summary>
		public float m_minScale = 1.0f;
		/// <summary>
		/// The maximum initial scale of the particle
		/// </summary>
		public float m_maxScale = 1.0f;
		/// <summary>
		/// The minimum scale decay.  This is applied in each update
		/// </summary>
		public float m_minScaleDecay;
		/// <summary>
		/// The maximum scale decay.  This is applied in each update
		/// </summary>
		public float m_maxScaleDecay;
		/// <summary>
		/// The minimum initial speed of the particle
		/// </summary>
		public int m_minSpeed = 1;
		/// <summary>
		/// The maximum initial speed of the particle
		/// </summary>
		public int m_maxSpeed = 1;
		/// <summary>
		/// The origin that all particles are rotated about given the Dynamic rotation spread style
		/// </summary>
		public Microsoft.Xna.Framework.Vector2 m_origin = Microsoft.Xna.Framework.Vector2.Zero;
		/// <summary>
		/// this is the overall alpha of the effect
		/// </summary>	
		public float m_Alpha = 1;
		/// <summary>
		/// attach a new layerdepth to this layeredparticle
		/// </summary>
		public float m_LayerDepth = 0.0f;
		/// <summary>
		/// Color Keys for red, Time in percentage and red value at that time 
		/// </summary>
		public Microsoft.Xna.Framework.Vector2[] m_Red = { new Microsoft.Xna.Framework.Vector2(0, 255) };
		/// <summary>
		/// Color Keys for green, Time in percentage and green value at that time
		/// </summary>
		public Microsoft.Xna.Framework.Vector2[] m_Green = { new Microsoft.Xna.Framework.Vector2(0, 255) };
		/// <summary>
		/// Color Keys for blue fx from 0 to 1
		/// </summary>
		public Microsoft.Xna.Framework.Vector2[] m_Blue = { new Microsoft.Xna.Framework.Vector2(0, 255) };
		/// <summary>
		/// Velocity x values for the particle
		/// X is the time in the life of the individual particle (from 0 to 1) the X velocity should be applied
		/// Y is the X velocity value
		/// </summary>
		public Microsoft.Xna.Framework.Vector2[] m_VelocityX = { new Microsoft.Xna.Framework.Vector2(0, 0) };
		/// <summary>
		/// Velocity y values for the particle
		/// X is the time in the life of the individual particle (from 0 to 1) the Y velocity should be applied
		/// Y is the Y velocity value
		/// </summary>
		public Microsoft.Xna.Framework.Vector2[] m_VelocityY = { new Microsoft.Xna.Framework.Vector2(0, 0) };
		/// <summary>
		/// Velocity degree deviation list for the particle
		/// X is the time in percentage in the life of the individual particle (from 0 to 1) the deviation should be applied
		/// Y is the deviation value in degrees
		/// </summary>
		public Microsoft.Xna.Framework.Vector2[] m_VelocityDeviation = { new Microsoft.Xna.Framework.Vector2(0, 0) };
		/// <summary>
		/// Gravity x values for the particle
		/// X is the time in the life of the individual particle (from 0 to 1) the X gravity should be applied
		/// Y is the X gravity value
		/// </summary>
		public Microsoft.Xna.Framework.Vector2[] m_GravityX = { new Microsoft.Xna.Framework.Vector2(0, 0) };
		/// <summary>
		/// Gravity y values for the particle
		/// X is the time in the life of the individual particle (from 0 to 1) the Y gravity should be applied
		/// Y is the Y gravity value
		/// </summary>
		public Microsoft.Xna.Framework.Vector2[] m_GravityY = { new Microsoft.Xna.Framework.Vector2(0, 0) };

		#endregion
	}
}
