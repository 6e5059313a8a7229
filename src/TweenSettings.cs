using System;

namespace MiratraTweenEngine
{
	/// <summary>
	/// Settings left out keep their defaults: a float tween with only StartValue 1 runs from 1 to 0.
	/// LoopCount is the number of passes (-1 forever); Prepare applies StartValue before the delay.
	/// </summary>
	public class TweenSettings<T>
	{
		public T StartValue;
		public T EndValue;
		public float Duration;
		public float Delay;
		public EasingFunction Easing;
		public Action<T> OnExecute;
		public int LoopCount;
		public LoopType LoopType;
		public bool Prepare;
		public bool IgnoreTimeScale;
	}
}
