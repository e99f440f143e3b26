/*
 * A stat whose value is the initial value passed through multiplicative and additive boosts and
 * weakenings; each change only marks it dirty, and Current recomputes on the next read.
 */
using System;

namespace Model{
	[Serializable]
	public class PropertyFloat
	{
		public float current;
		public float initial;
		public float enhanceRate;
		public float enhanceValue;
		public float weakenValue;
		public float weakenRate;
		
		//是否dirty，影响current的值
		public bool dirty = false;
		
		public PropertyFloat ()
		{
			Clear();
		}
		
		public PropertyFloat (float i)
		{
			initial = i;
			Clear();
		}

		public float Current
		{
			get
			{
				// The public current field stays stale until this getter or UpdateCurrent runs.
				if(this.dirty == true)
				{
					this.UpdateCurrent();		
					this.dirty = false;
				}
				return this.current;
			}
		}

		public void UpdateCurrent()
		{
			// Example: initial 100, Enhance(0.2, 10) then Reduce(0.5, 0) gives (100 × 1.2 + 10 −
			// 0) × 0.5 = 65.
			this.current = (this.initial * this.enhanceRate + this.enhanceValue - this.weakenValue) * this.weakenRate;
		}

		/// <summary>
		/// Resets every modifier but keeps initial, and recomputes straight away.
		/// </summary>
		public void Clear()
		{
			this.enhanceRate = 1;
			this.enhanceValue = 0;
			this.weakenValue = 0;
			this.weakenRate = 1;
			this.UpdateCurrent();
		}
		
		//增强属性
		public void Enhance(float rate, float value)
		{
			// A zero rate is skipped; rates stack by multiplying, so two 0.1 boosts give 1.21.
			if(rate != 0f)
			{
				this.enhanceRate *= (1 + rate);
			}
			
			this.enhanceValue += value;
			this.dirty = true;
		}
		
		//取消增强
		public void CancelEnhance(float rate, float value)
		{
			// Undoes Enhance exactly only when given the same rate and value.
			if(rate != 0f)
			{
			this.enhanceRate /= (1 + rate);
			}
			this.enhanceValue -= value;
			this.dirty = true;
		}

		//减弱属性
		public void Reduce(float rate, float value)
		{
			if(rate != 0f)
			{
				this.weakenRate *= (1 - rate);
			}
			this.weakenValue += value;
			this.dirty = true;
		}
		
		//取消减弱
		public void CancelReduce(float rate, float value)
		{
			if(rate != 0f)
			{
				this.weakenRate /= (1 - rate);
			}
			this.weakenValue -= value;
			this.dirty = true;
		}
		
		// 这个类似于C++ :operator int(),老技能了
		public static implicit operator float(PropertyFloat v)
		{
			return v.Current;
		}
		
		/// <summary>
		/// Builds a new stat with no modifiers, so assigning a float drops any boosts held by the
		/// old one.
		/// </summary>
		public static implicit operator PropertyFloat(float v)
		{
			return new PropertyFloat(v);
		}

		public static float operator +(PropertyFloat a, float b)
		{
			return a.Current + b;
		}
		
		public static float operator -(PropertyFloat a, float b)
		{
			return a.Current - b;
		}
		
		public static float operator *(PropertyFloat a, float b)
		{
			return a.Current * b;
		}
		
		public static float operator /(PropertyFloat a, float b)
		{
			return a.Current / b;
		}
	}
	
	
}
