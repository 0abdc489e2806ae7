// Stand-in for Unity's UI (namespace UnityEngine.UI): a Text holds its string and an Image its fill;
// nothing is drawn. The example prints them.
using System;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = string.Empty;
	}

	public class Image : Component
	{
		private float fill = 1f;

		/// <summary>
		/// Clamped to 0..1.
		/// </summary>
		public float fillAmount {
			get { return fill; }
			set { fill = Math.Clamp (value, 0f, 1f); }
		}
	}
}
