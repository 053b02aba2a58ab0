// Stand-in for UnityEngine.Time: a fixed step of 1/60 s a frame (times timeScale), so that every run repeats.
namespace UnityEngine
{
	public static class Time
	{
		private const float Step = 1f / 60f;

		private static float s_Time;
		private static float s_UnscaledTime;
		private static int s_FrameCount;
		private static float s_TimeScale = 1f;

		public static float time { get { return s_Time; } }
		/// <summary>
		/// Unity measures each real frame instead, and its realtimeSinceStartup follows the wall
		/// clock rather than this fixed count.
		/// </summary>
		public static float deltaTime { get { return Step * s_TimeScale; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float realtimeSinceStartup { get { return s_UnscaledTime; } }
		public static int frameCount { get { return s_FrameCount; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Advance()
		{
			s_FrameCount++;
			s_Time += Step * s_TimeScale;
			s_UnscaledTime += Step;
		}

		internal static void Reset()
		{
			s_Time = 0f;
			s_UnscaledTime = 0f;
			s_FrameCount = 0;
			s_TimeScale = 1f;
		}
	}
}
