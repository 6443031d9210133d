using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;

namespace EZFX_40.SharedCode
{
	/// <summary>
	/// min and max value that are integers
	/// </summary>
	public struct MinMax
	{
		/// <summary>
		/// Nothing enforces min ≤ max; callers must keep the order.
		/// </summary>
		public Int32 minValue, maxValue;

		public MinMax(Int32 both)
		{
			minValue = both;
			maxValue = both;
		}

		public MinMax(Int32 min, Int32 max)
		{
			minValue = min;
			maxValue = max;
		}

		/// <summary>
		/// Returns a new instance on each access.
		/// </summary>
		public static MinMax One
		{
			get
			{
				return new MinMax(1, 1);
			}
		}
	}


	/// <summary>
	/// min and max value that are floating point numbers
	/// </summary>
	public struct MinMaxF
	{
		public float minValue, maxValue;

		public MinMaxF(float both)
		{
			minValue = both;
			maxValue = both;
		}

		public MinMaxF(float min, float max)
		{
			minValue = min;
			maxValue = max;
		}	

		/// <summary>
		/// Returns a new instance on each access.
		/// </summary>
		public static MinMaxF One
		{
			get
			{
				return new MinMaxF(1.0f);
			}
		}

		/// <summary>
		/// Returns a new instance on each access.
		/// </summary>
		public static MinMaxF Zero
		{
			get
			{
				return new MinMaxF(0.0f);
			}
		}

	}

	/// <summary>
	/// A useful class that has useful properties and methods
	/// </summary>
	public class Shared
	{
		#region Variables

		/// <summary>
		/// One shared generator for the whole library. System.Random is not thread safe, so these
		/// helpers should be called from one thread.
		/// </summary>
		internal static Random m_Random = new Random();

		#endregion

		/// <summary>
		/// Random property
		/// </summary>
		public static Random Random
		{
			get
			{
				return m_Random;
			}
		}

		#region Methods
		
		/// <summary>
		/// Returns a random floating point number between the limits in steps of .01 using the System.Random
		/// </summary>
		/// <param name="minValue">Minimum value</param>
		/// <param name="maxValue">Maximum value</param>
		/// <returns>New Random floating point value</returns>
		public static Single RandomF(Single minValue, Single maxValue)
		{
			// The limits are truncated to hundredths, and Next treats max as exclusive. So
			// RandomF(0, 1) returns 0.00..0.99 and never 1. Equal limits return min, and min > max
			// throws.
			var min = (Int32)(minValue * 100);
			var max = (Int32)(maxValue * 100);

			return m_Random.Next(min, max) * 0.01f;
		}

	
		/// <summary>
		/// Returns a random floating point number between the limits in steps of .01 using the System.Random
		/// </summary>
		/// <param name="minValue">Minimum value</param>
		/// <param name="maxValue">Maximum value</param>
		/// <param name="result">resulting value</param>
		public static void RandomF(ref float minValue, ref float maxValue, out float result)
		{
			// The same rule as the overload above; passing by ref avoids copying the arguments.
			int min = (Int32)(minValue * 100);
			int max = (Int32)(maxValue * 100);

			result = m_Random.Next(min, max) * 0.01f;
		}

		/// <summary>
		/// Returns a random double precision floating point number between the limits in steps of .01 using the System.Random
		/// </summary>
		/// <param name="minValue">Minimum value</param>
		/// <param name="maxValue">maximum value</param>
		/// <returns>New Random Double</returns>
		public static Double RandomD(Double minValue, Double maxValue)
		{
			// Works in hundredths as RandomF does, so a range narrower than 0.01 always returns
			// min.
			return m_Random.Next((Int32)(minValue * 100), (Int32)(maxValue * 100)) * 0.01;
		}

		/// <summary>
		/// Creates a new color from RGB values allocated between 2 limits
		/// </summary>
		/// <param name="minValue">Color containing the minimum value for each portion of color</param>
		/// <param name="maxValue">Color containing the maximum value for each portion of color</param>
		/// <returns>Colors between these colors</returns>
		public static Color RandomColor(Color minValue, Color maxValue)
		{
			// The upper value is exclusive, so a channel never reaches the larger limit. Equal
			// channels return that value.
			int r = minValue.R < maxValue.R ? m_Random.Next(minValue.R, maxValue.R) : m_Random.Next(maxValue.R, minValue.R);
			int g = minValue.G < maxValue.G ? m_Random.Next(minValue.G, maxValue.G) : m_Random.Next(maxValue.G, minValue.G);
			int b = minValue.B < maxValue.B ? m_Random.Next(minValue.B, maxValue.B) : m_Random.Next(maxValue.B, minValue.B);
						
			return new Color(r, g, b);
		}

		/// <summary>
		/// Returns a new random position about the outside of a circle in world space
		/// </summary>
		/// <param name="radius">radius from center</param>
		/// <param name="origin">Center of the circle</param>
		/// <returns>A new position on the radius of the circle</returns>
		public static Vector2 GetRandomPositionOnCircle(float radius, Vector2 origin)
		{
			// Zero angle points up, since y uses −cos and screen y grows downward; the angle then
			// sweeps clockwise.
			float angle = RandomF(0, MathHelper.TwoPi);
			return new Vector2((float)(origin.X + (radius * Math.Sin(angle))), (float)(origin.Y + (radius * -Math.Cos(angle))));
		}

		/// <summary>
		/// Returns a new random position about the inside of a circle in world space
		/// </summary>
		/// <param name="radius">radius from center</param>
		/// <param name="origin">Center of the circle</param>
		/// <returns>A new position within the circle</returns>
		public static Vector2 GetRandomPositionWithinCircle(float radius, Vector2 origin)
		{
			float angle = RandomF(0, MathHelper.TwoPi);
			// Picks a random point on the radius toward the edge point, so density is higher near
			// the centre.
			return GetRandomPositionBetweenTwoPoints(origin, new Vector2((float)(origin.X + (radius * Math.Sin(angle))), (float)(origin.Y + (radius * -Math.Cos(angle)))));
		}

		/// <summary>
		/// Returns a new random position about the outside of a half circle in world space
		/// </summary>
		/// <param name="radius">radius from center</param>
		/// <param name="origin">Center of the circle</param>
		/// <returns>A new position on the radius of the half circle</returns>
		public static Vector2 GetRandomPositionOnHalfCircle(float radius, Vector2 origin)
		{
			// Angle 0..π covers the right half: from the top, through the rightmost point, to the
			// bottom.
			float angle = RandomF(0, MathHelper.Pi);
			return new Vector2((float)(origin.X + (radius * Math.Sin(angle))), (float)(origin.Y + (radius * -Math.Cos(angle))));
		}
		
		/// <summary>
		/// Returns a new random position about the Rectangle passed
		/// </summary>
		/// <param name="rectangle">Rectangle to use</param>
		/// <returns>A new position on the outside of the rectangle passed</returns>
		public static Vector2 GetRandomPositionOnRectangle(Rectangle rectangle)
		{
			Vector2 point;
			// Next's upper bound is exclusive, so this picks 0..3 with equal odds: top, bottom,
			// left, right edge.
			switch (Random.Next(0, 4))
			{
				case 0:
					point = new Vector2(Random.Next(rectangle.X, rectangle.X + rectangle.Width), rectangle.Y);
					break;
				case 1:
					point = new Vector2(Random.Next(rectangle.X, rectangle.X + rectangle.Width), rectangle.Y + rectangle.Height);
					break;
				case 2:
					point = new Vector2(rectangle.X, Random.Next(rectangle.Y, rectangle.Y + rectangle.Height));
					break;
				default:
					// The right edge lies at X + Width, one past the last x the top and bottom
					// cases can return.
					point = new Vector2(rectangle.X + rectangle.Width, Random.Next(rectangle.Y, rectangle.Y + rectangle.Height));
					break;
			}

			return point;
		}

		/// <summary>
		/// Returns a new random position within the rectangle passed
		/// </summary>
		/// <param name="rectangle">Rectangle to use</param>
		/// <returns>A new position within the rectangle passed</returns>
		public static Vector2 GetRandomPositionWithinRectangle(Rectangle rectangle)
		{
			// Both axes exclude the far edge; a zero width or height makes Next return the lower
			// bound.
			return new Vector2(Random.Next(rectangle.X, rectangle.X + rectangle.Width), Random.Next(rectangle.Y, rectangle.Y + rectangle.Height));
		}

		/// <summary>
		/// Returns a random position on the line that connects the 2 points passed in
		/// </summary>
		/// <param name="start">Starting point for line</param>
		/// <param name="end">Ending point for line</param>
		/// <returns>New position that exists on the line</returns>
		public static Vector2 GetRandomPositionBetweenTwoPoints(Vector2 start, Vector2 end)
		{
			Vector2 result;
			GetRandomPositionBetweenTwoPoints(ref start, ref end, out result);
			return result;
		}

		/// <summary>
		/// Returns a random position on the line that connects the 2 points passed in
		/// </summary>
		/// <param name="start">Starting point for line</param>
		/// <param name="end">Ending point for line</param>
		/// <param name="result">New position that exists on the line</param>
		public static void GetRandomPositionBetweenTwoPoints(ref Vector2 start, ref Vector2 end, out Vector2 result)
		{
			// Next(1, 100) gives 1..99, so the point never lands exactly on start or end; for
			// example lerp 0.25 is a quarter of the way along.
			float lerp = Random.Next(1, 100) * 0.01f;

			Vector2 line, offset;

			Vector2.Subtract(ref end, ref start, out line);
			Vector2.Multiply(ref line, lerp, out offset);
			Vector2.Add(ref start, ref offset, out result);
		}

		/// <summary>
		/// Returns a new random position about the lines of the triangle passed in
		/// </summary>
		/// <param name="p1">First point of triangle</param>
		/// <param name="p2">Second point of triangle</param>
		/// <param name="p3">Third point of triangle</param>
		/// <returns>New position about the lines of the triangle passed in</returns>
		public static Vector2 GetRandomPositionOnTriangle(Vector2 p1, Vector2 p2, Vector2 p3)
		{
			Vector2 point;
			// Picks an edge with equal odds: 0 for p1–p2, 1 for p2–p3, 2 for p1–p3.
			switch (Random.Next(0, 3))
			{
				case 0:
					GetRandomPositionBetweenTwoPoints(ref p1, ref p2, out point);
					break;
				case 1:
					GetRandomPositionBetweenTwoPoints(ref p2, ref p3, out point);
					break;
				default:
					GetRandomPositionBetweenTwoPoints(ref p1, ref p3, out point);
					break;
			}

			return point;
		}

		/// <summary>
		/// Returns a new random position anywhere within the triangle passed in
		/// </summary>
		/// <param name="p1">First point of triangle</param>
		/// <param name="p2">Second point of triangle</param>
		/// <param name="p3">Third point of triangle</param>
		/// <returns>New position anywhere within the triangle passed in</returns>
		public static Vector2 GetRandomPositionWithinTriangle(Vector2 p1, Vector2 p2, Vector2 p3)
		{
			Vector2 point;
			switch (Random.Next(0, 3))
			{
				case 0:
					GetRandomPositionBetweenTwoPoints(ref p1, ref p2, out point);
					break;
				case 1:
					GetRandomPositionBetweenTwoPoints(ref p2, ref p3, out point);
					break;
				default:
					GetRandomPositionBetweenTwoPoints(ref p1, ref p3, out point);
					break;
			}

			// Lerps from p1 toward the edge point, which biases results toward p1. Here point is
			// both a ref input and the out result, which works because the ref input is read
			// before the output is written.
			GetRandomPositionBetweenTwoPoints(ref p1, ref point, out point);

			return point;
		}

		/// <summary>
		/// Rotates a vector about origin by a certain angle specified in degrees and returns a new destination
		/// </summary>
		/// <param name="origin">Points of rotation about</param>
		/// <param name="destination">Point being rotated</param>
		/// <param name="rotationInDegrees">rotation in degrees along the circle of the distance from the origin about the circle</param>
		/// <returns>New destination</returns>
		public static Vector2 CalculateOffsetDestinationFromOriginByRotation(Vector2 origin, Vector2 destination, float rotationInDegrees)
		{
			Vector2 direction;
			Vector2.Subtract(ref destination, ref origin, out direction);

			// The rotation keeps the distance to the origin; for example (1,0) about the origin by
			// 90 degrees gives (0,1). The constant converts degrees to radians (π/180).
			double angle = Math.Atan2(direction.Y, direction.X);
			angle += 0.017453292519943295 * rotationInDegrees;

			return origin + (new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * (direction.Length()));
		}

		/// <summary>
		/// Calculates a velocity vector using an angle expressed in radians
		/// </summary>
		/// <param name="angle">Angle to use for the velocity vector</param>
		/// <returns>Resulting vector 2</returns>
		public static Vector2 CalculateVelocityFromAngle(double angle)
		{
			// Angle 0 points along +x. The result is a unit vector.
			return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
		}

		/// <summary>
		/// Calculates a new destination from the origin using the velocity and the distance
		/// </summary>
		/// <param name="origin">Starting position</param>
		/// <param name="velocity">velocity vector representing direction</param>
		/// <param name="distance">distance to travel along the direction</param>
		/// <returns>New destination</returns>
		public static Vector3 CalculateDestinationFromOriginForVelocityAndDistance(Vector3 origin, Vector3 velocity, float distance)
		{

			// A zero velocity vector normalizes to NaN components, so the result becomes NaN.
			return Vector3.Add(origin, Vector3.Multiply(Vector3.Normalize(velocity), distance));
		}

		/// <summary>
		/// Calculates a new destination from the origin using the velocity and the distance
		/// </summary>
		/// <param name="origin">Starting position</param>
		/// <param name="velocity">velocity vector representing direction</param>
		/// <param name="distance">distance to travel along the direction</param>
		/// <returns>New destination</returns>
		public static Vector2 CalculateDestinationFromOriginForVelocityAndDistance(Vector2 origin, Vector2 velocity, float distance)
		{
			// A zero velocity vector normalizes to NaN, as in the Vector3 overload.
			return Vector2.Add(origin, Vector2.Multiply(Vector2.Normalize(velocity), distance));
		}

		public static void RunCommand(string command, string directory)
		{
			ProcessStartInfo info = OperatingSystem.IsWindows() ? new ProcessStartInfo("cmd.exe", "/c " + command) : new ProcessStartInfo("/bin/sh", new[] { "-c", command });
			info.WorkingDirectory = directory;
			using (Process process = Process.Start(info))
				process.WaitForExit();
		}
		#endregion
	}
}
