/*
 * A serializable holder for one float that converts both ways with float, converts into a new
 * PropertyFloat, and returns float results for arithmetic with a float.
 */
using System;

namespace Model{
	[Serializable]
	public class FloatClass
	{
		public float value;

		public override string ToString()
		{
			return value.ToString();
		}
		
		/// <summary>
		/// The value becomes the stat's initial value, with no modifiers.
		/// </summary>
		public static implicit operator PropertyFloat(FloatClass v)
		{
			return new PropertyFloat(v.value);
		}
		
		public static implicit operator float(FloatClass v)
		{
			return v.value;
		}
		
		public static implicit operator FloatClass(float v)
		{
			return new FloatClass{value = v};
		}
		
		public static float operator +(FloatClass a, float b)
		{
			return a.value + b;
		}
		
		public static float operator -(FloatClass a, float b)
		{
			return a.value - b;
		}
		
		public static float operator *(FloatClass a, float b)
		{
			return a.value * b;
		}
		
		public static float operator /(FloatClass a, float b)
		{
			return a.value / b;
		}
	}
}
