// Stand-in for the Unity engine's audio (UnityEngine): clips read from WAV files, sources that keep a playing position, a real spectrum; no sound device.
using System;
using System.IO;

namespace UnityEngine
{
	public enum FFTWindow { BlackmanHarris }

	public class AudioClip : Object
	{
		public int frequency, samples, channels;
		internal float[] Data;
		public float length { get { return (float)samples / frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, Data = new float[lengthSamples * channels] };
		}

		/// <summary>Reads a PCM WAV file of 8 or 16 bits a sample.</summary>
		internal static AudioClip ReadWav(string path)
		{
			byte[] b = File.ReadAllBytes(path);
			var clip = new AudioClip { name = Path.GetFileNameWithoutExtension(path) };
			int bits = 16;
			for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
			{
				string id = System.Text.Encoding.ASCII.GetString(b, i, 4);
				int size = BitConverter.ToInt32(b, i + 4);
				if (id == "fmt ")
				{
					clip.channels = BitConverter.ToInt16(b, i + 10);
					clip.frequency = BitConverter.ToInt32(b, i + 12);
					bits = BitConverter.ToInt16(b, i + 22);
				}
				else if (id == "data")
				{
					clip.Data = new float[Math.Min(size, b.Length - i - 8) / (bits / 8)];
					for (int k = 0; k < clip.Data.Length; k++)
						clip.Data[k] = bits == 8 ? (b[i + 8 + k] - 128) / 128f : BitConverter.ToInt16(b, i + 8 + k * 2) / 32768f;
					clip.samples = clip.Data.Length / clip.channels;
				}
			}
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		public bool playOnAwake = true;
		[NonSerialized] bool _playing;
		[NonSerialized] float _oneShotLeft;

		public float time { get; set; }
		public bool isPlaying { get { return (_playing || _oneShotLeft > 0) && enabled && gameObject.activeInHierarchy; } }

		public void Play() { _playing = clip != null; time = 0; }
		public void Stop() { _playing = false; time = 0; }
		public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) _oneShotLeft = Math.Max(_oneShotLeft, oneShot.length); }

		void OnEnable() { if (playOnAwake && clip != null) Play(); }
		void OnDisable() { _playing = false; _oneShotLeft = 0; }

		/// <summary>Playback advances with real time times pitch; a looping clip wraps, another one stops at its end.</summary>
		internal void Advance(float dt)
		{
			if (!isPlaying) return;
			_oneShotLeft -= dt * Math.Abs(pitch);
			if (!_playing) return;
			time += dt * pitch;
			if (time < clip.length) return;
			if (loop) time %= clip.length;
			else Stop();
		}

		/// <summary>The magnitude spectrum of the clip's samples before the playing position: an FFT of twice the array size, window applied.</summary>
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			int n = samples.Length * 2, end = (int)(time * (clip == null ? 0 : clip.frequency));
			double[] re = new double[n], im = new double[n];
			double sum = 0;
			for (int i = 0; i < n; i++)
			{
				double x = 2 * Math.PI * i / (n - 1);
				double w = 0.35875 - 0.48829 * Math.Cos(x) + 0.14128 * Math.Cos(2 * x) - 0.01168 * Math.Cos(3 * x);
				int s = end - n + i;
				sum += w;
				if (_playing && s >= 0 && s < clip.samples) re[i] = w * clip.Data[s * clip.channels + Math.Min(channel, clip.channels - 1)] * volume;
			}
			for (int i = 1, j = 0; i < n; i++)
			{
				int bit = n >> 1;
				for (; (j & bit) != 0; bit >>= 1) j ^= bit;
				j ^= bit;
				if (i < j) { double t = re[i]; re[i] = re[j]; re[j] = t; }
			}
			for (int len = 2; len <= n; len <<= 1)
				for (int i = 0; i < n; i += len)
					for (int k = 0; k < len / 2; k++)
					{
						double a = -2 * Math.PI * k / len, c = Math.Cos(a), s = Math.Sin(a);
						int p = i + k, q = p + len / 2;
						double tr = re[q] * c - im[q] * s, ti = re[q] * s + im[q] * c;
						re[q] = re[p] - tr; im[q] = im[p] - ti;
						re[p] += tr; im[p] += ti;
					}
			for (int k = 0; k < samples.Length; k++) samples[k] = (float)(Math.Sqrt(re[k] * re[k] + im[k] * im[k]) / sum);
		}
	}
}
