// Stand-in for the renderer's image effects: their fields and nothing more.
namespace UnityStandardAssets.ImageEffects
{
	using UnityEngine;

	public class BlurOptimized : Behaviour
	{
		public int downsample = 1;
		public float blurSize = 3f;
		public int blurIterations = 2;
	}

	public class NoiseAndScratches : Behaviour
	{
		public float grainIntensityMax = 1f;
		public float scratchIntensityMin = 0.3f;
		public float scratchIntensityMax = 1f;
	}
}
