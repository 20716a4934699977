// Stand-in for Unity's UI package, which cannot run here; not Unity's code. Only the values that the
// game's scripts set and read; nothing is drawn.
using System;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;

		/// <summary>
		/// Clamped to 0..1, as Unity does.
		/// </summary>
		public float fillAmount
		{
			get { return fill; }
			set { fill = Math.Clamp(value, 0f, 1f); }
		}
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Slider : Behaviour
	{
		float current;
		public float maxValue = 1;

		public float value
		{
			get { return current; }
			set { current = Math.Clamp(value, 0f, maxValue); }
		}
	}
}
