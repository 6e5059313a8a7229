namespace MiratraTweenEngine
{
	/// <summary>
	/// Easing functions map progress 0..1 to 0..1.
	/// </summary>
	public static class Ease
	{
		public static float Linear(float t)
		{
			return t;
		}

		public static float OutQuad(float t)
		{
			return t * (2f - t);
		}

		public static float OutCubic(float t)
		{
			t -= 1f;
			return t * t * t + 1f;
		}
	}
}
