// Stand-in for Android's Android.Media.MediaPlayer, a device: it makes no sound, keeps its state,
// and writes one console line naming the raw resource it starts. See ../README.md.
using System;
using System.Linq;
using System.Reflection;

namespace Android.Media
{
	public class MediaPlayer : Java.Lang.Object
	{
		readonly int resourceId;

		MediaPlayer(int resourceId)
		{
			this.resourceId = resourceId;
		}

		public static MediaPlayer Create(Content.Context context, int resid) => new MediaPlayer(resid);

		public bool Looping { get; set; }
		public bool IsPlaying { get; private set; }
		float leftVolume, rightVolume;

		public void SetVolume(float leftVolume, float rightVolume)
		{
			this.leftVolume = leftVolume;
			this.rightVolume = rightVolume;
		}

		public void Start()
		{
			var raw = typeof(SovietChallengeJavelin1980.Resource.Raw).GetFields(BindingFlags.Public | BindingFlags.Static)
				.FirstOrDefault(f => (int)f.GetValue(null) == resourceId);
			Console.WriteLine("MediaPlayer: start raw/" + (raw?.Name ?? resourceId.ToString()));
			IsPlaying = true;
		}

		public void Reset()
		{
			IsPlaying = false;
		}

		public void Release()
		{
			IsPlaying = false;
		}
	}
}
