/*
 * A serializable pair of an id and its drop rate.
 */
using System;

namespace Model
{
	[Serializable]
	public class Drop{
		public int id;
		public float rate;
	}
	
}
