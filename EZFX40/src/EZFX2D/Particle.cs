using System;
using Microsoft.Xna.Framework;
using EZFX_40.SharedCode;

namespace EZFX_40.EZFX2D
{
	/// <summary>
	/// One pooled particle. It is reused through Initialize while m_active marks whether it is
	/// alive.
	/// </summary>
	class Particle
	{
		#region Variables

		public Vector2 m_position;
		public Vector2 m_velocity;
		public Vector2 m_origin = Vector2.Zero;
		/// <summary>
		/// Never set in this class; it moves the particle each update independently of speed.
		/// </summary>
		public Vector2 m_gravity;

		public float m_speed;
		public float m_lifetime;
		public float m_timeSinceStart;
		public float m_scale;
		public float m_scaleDecay;
		public float m_rotation;
		public float m_rotationSpeed;

		public bool m_active;
		public Color m_color;
		
		internal int m_lastVelocityXIndex;
		internal int m_lastVelocityYIndex;
		internal int m_lastGravityXIndex;
		internal int m_lastGravityYIndex;
		internal int m_lastVelocityDeviationIndex;
		/// <summary>
		/// timeSinceStart / lifetime. It can pass 1 on the last update before the particle is
		/// deactivated.
		/// </summary>
		internal float m_normalizedLifetime;

		#endregion

		#region Properties

		public float LifeDistance
		{
			get
			{
				return Vector2.Distance(m_position, m_origin);
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Initializes the particle using the settings provided
		/// </summary>
		public void Initialize(Vector2 position, float speed, float lifetime, float scale, float scaleDecay, float rotationSpeed, ref ParticleSettings settings)
		{
			try
			{
				// −1 makes the indexed lookups begin at key 0 for the new life.
				m_lastVelocityXIndex = -1;
				m_lastVelocityYIndex = -1;
				m_lastGravityXIndex = -1;
				m_lastGravityYIndex = -1;
				m_lastVelocityDeviationIndex = -1;

				// The velocity starts at zero, so the particle does not move until a velocity is
				// assigned from outside.
				m_velocity = Vector2.Zero;

				m_scale = scale;
				m_scaleDecay = scaleDecay;
				m_rotationSpeed = rotationSpeed;
				m_normalizedLifetime = 0.0f;

				//set color
				GetCurrentLifeValueColor(ref m_color, ref settings);

				//rotation
				m_rotation = Shared.RandomF(0, MathHelper.TwoPi);
				
				m_position = position;
				m_lifetime = lifetime;
				m_speed = speed;
				m_timeSinceStart = 0.0f;
				// The rotation is randomised a second time, so the earlier value is discarded.
				m_rotation = Shared.RandomF(0, MathHelper.TwoPi);
				m_active = true;
			}
			catch(Exception ex)
			{
				Error.Write_Ex(ex);
			}
		}

		/// <summary>
		/// Updates the particle in regard to world settings
		/// </summary>
		/// <param name="dt">Delta Time</param>
		/// <param name="settings">Settings of the effect this particle belongs to</param>
		public void Update(float dt, ref ParticleSettings settings)
		{
			try
			{
				// The velocity acts as a direction scaled by m_speed; gravity below is not scaled
				// by speed.
				m_position += m_velocity * m_speed * dt;
				
				m_position += m_gravity * dt;
				
				// Shrinking stops before the scale would reach zero or below, so the scale stays
				// positive.
				if ((m_scale + (m_scaleDecay * dt)) > 0)
				{
					m_scale += m_scaleDecay * dt;
				}
				
				m_rotation += m_rotationSpeed * dt;
				
				m_timeSinceStart += dt;
				// A lifetime of zero gives infinity or NaN here, which breaks the alpha and the
				// key lookups.
				m_normalizedLifetime = m_timeSinceStart / m_lifetime;
				
				// Strictly greater, so the particle still draws on the update where the time
				// equals its lifetime.
				if (m_timeSinceStart > m_lifetime)
				{
					m_active = false;
				}

				//update color over life
				GetCurrentLifeValueColor(ref m_color, ref settings);
			}
			catch (Exception ex)
			{
				Error.Write_Ex(ex);
			}
		}

		/// <summary>
		/// Gets the current life value of the particle in percentage
		/// </summary>
		/// <param name="values">Vector2 where the x is the attack time in percentage (from 0 to 1) and y is the float that represents what value should be returned within that time</param>
		/// <returns>Float representing the value at this point</returns>
		internal float GetCurrentLifeValue(ref Vector2[] values)
		{
			float returnVal = 0.0f;

			// Scans every key and keeps the last one passed, so keys must rise in time. Returns 0
			// before the first key is passed.
			for(int i = 0; i < values.Length;i++)
			{
				if (m_normalizedLifetime > values[i].X)
				{
					returnVal = values[i].Y;
				}
			}

			return returnVal;
		}

		/// <summary>
		/// Gets the current color value of the particle in percentage.  No value less than 0 and no greater than 255
		/// </summary>
		internal void GetCurrentLifeValueColor(ref Color color, ref ParticleSettings settings)
		{
			// Loops to the longest of the three arrays; each channel is guarded by its own length.
			// A channel keeps its previous value until one of its keys is passed.
			for (int i = 0; i < settings.m_Red.Length || i < settings.m_Green.Length ||  i < settings.m_Blue.Length; i++)
			{
				if (i < settings.m_Red.Length && m_normalizedLifetime > settings.m_Red[i].X)
				{
					// The cast truncates and does not clamp, so values outside 0..255 wrap around.
					color.R = (Byte)settings.m_Red[i].Y;
				}

				if (i < settings.m_Green.Length && m_normalizedLifetime > settings.m_Green[i].X)
				{
					color.G = (Byte)settings.m_Green[i].Y;
				}

				if (i < settings.m_Blue.Length && m_normalizedLifetime > settings.m_Blue[i].X)
				{
					color.B = (Byte)settings.m_Blue[i].Y;
				}

			}

			//slowly fade this out over life
			color.A = (Byte)(settings.m_Alpha * (1.0f - m_normalizedLifetime) * 255.0f);
		}


		/// <summary>
		/// Gets the current life value of the particle in percentage
		/// </summary>
		/// <param name="values">Vector2 where the x is the attack time in percentage (from 0 to 1) and y is the float that represents what value should be returned within that time</param>
		/// <returns>true if the index is valid</returns>
		internal bool GetCurrentLifeValueIndexed(ref Int32 lastIndexApplied, ref float returnVal, ref Vector2[] values)
		{
			
			
			// Resumes after the last key it applied and returns the first key passed, so each key
			// fires at most once and several keys can be applied over successive calls. returnVal
			// is left unchanged when the result is false.
			for (int i = lastIndexApplied + 1; i < values.Length; i++)
			{
				if (m_normalizedLifetime > values[i].X)
				{
					returnVal = values[i].Y;
					lastIndexApplied = i;

					return true;
				}
			}
			
			return false;
		}


		#endregion
	}
}
