/*
 * Draws a row of bars showing the music source's spectrum, averaged over the last AudioTime
 * seconds. Each frame, Update fits the FFT buffers, the bar objects and the history queue to the
 * inspector values. It then reads a new spectrum into the recycled oldest buffer and scales each
 * bar by the averaged value at its frequency. Enqueue and Dequeue keep _samplesSum equal to the
 * sum of all queued buffers, so averaging needs no pass over the queue.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class Equalizer : MonoBehaviour 
{
	private AudioSource _source;
	private Queue<float[]> _samplesQueue = new Queue<float[]>();
	private float[] _samplesSum;
	private int _FFTSize;
	
	private int _currentFFTLevel = -1;
	
	GameObject[] _equalizerBars = new GameObject[0];
	
	public GameObject EqualizerBarPrefab;
	
	public int BarCount;
	
	public float QueueSize
	{
		get
		{
			// This counts the spectrum frames that span AudioTime: 44100 Hz, 1 second and 8192
			// bins give about 5.38.
			return _source.clip.frequency * AudioTime/ _FFTSize;
		}
	}
	
	public float BarWidth
	{
		get
		{
			return Width/ BarCount;
		}
	}
	
	public float FrequencyStep
	{
		get
		{
			return (MaxFrequency - MinFrequency)/ BarCount;
		}
	}
	
	[Range(0.01f, 3f)]
	public float AudioTime = 1f;
	
	[Range(6, 13)]
	public int FFTLevel = 13;
	
	public float MinFrequency = 0;
	public float MaxFrequency = 10000;

	public float Width = 20;
	public float SampleScale = 5;
	
		
	private void Awake()
	{
		// Width is scaled by the camera aspect relative to 4:3.
		Width *= Camera.main.aspect / 1.3333334f;
		_source = Game.Music.Source;
		RecreateBars();
	}

	private void Update () 
	{
		if (_source == null || _source.clip == null) return;
		
		if (FFTLevel != _currentFFTLevel)
		{
			UpdateFFTLevel();
		}
		
		ClampFrequencyIndexes();
		
		RecreateBars();
		
		UpdateQueue();
		
		CalculateFrequencies();
		
		Draw();
	}
	
	private void UpdateFFTLevel()
	{
		// GetSpectrumData takes power-of-two sizes from 64 to 8192. A new size discards the old
		// sum and queue because their buffers no longer match.
		if (FFTLevel < 6) FFTLevel = 6;
		if (FFTLevel > 13) FFTLevel = 13;
		
		_currentFFTLevel = FFTLevel;
		_FFTSize = Mathf.RoundToInt(Mathf.Pow(2, _currentFFTLevel));
		_samplesSum = new float[_FFTSize];
		_samplesQueue.Clear();
		
		UpdateQueue();
	}
	
	private void ClampFrequencyIndexes()
	{
		MaxFrequency = Mathf.Clamp(MaxFrequency, 0, Index2Freq(_FFTSize - 1, 
			_source.clip.frequency, _FFTSize));
		MinFrequency = Mathf.Clamp(MinFrequency, 0, MaxFrequency);
	}
	
	private void RecreateBars()
	{
		if (BarCount < 1) BarCount = 1;
		if (_equalizerBars.Length != BarCount)
		{
			foreach (var bar in _equalizerBars)
			{
				Destroy(bar);
			}

			_equalizerBars = new GameObject[BarCount];
			for (int i = 0; i < BarCount; i++)
			{
				_equalizerBars[i] = Instantiate(EqualizerBarPrefab);
				_equalizerBars[i].transform.SetParent(transform);
				// The bars are centred, so a Width of 20 with 4 bars puts them at x -7.5, -2.5,
				// 2.5 and 7.5.
				_equalizerBars[i].transform.localPosition = new Vector3((i + 0.5f) * BarWidth - Width / 2, 0);
				_equalizerBars[i].transform.localScale = new Vector3(BarWidth, 0);
			}
		}
	}
	
	private void UpdateQueue()
	{
		if (AudioTime < 0.001f) AudioTime = 0.001f;
		// Keeps the whole count of QueueSize + 1 frames that drawing divides by; the oldest frame's
		// fractional weight is subtracted later when drawing.
		while ((int)(QueueSize + 1) < _samplesQueue.Count)
		{
			Dequeue();
		}
		while ((int)(QueueSize + 1) > _samplesQueue.Count)
		{
			Enqueue(new float[_FFTSize]);
		}
	}	

	private void CalculateFrequencies()
	{
		// The oldest buffer is reused: Dequeue removes its old values from the sum, channel 0's
		// spectrum overwrites it, and Enqueue adds the new values.
		var samples = Dequeue();
		
		_source.GetSpectrumData(samples, 0, FFTWindow.BlackmanHarris);
		
		Enqueue(samples);
	}
	
	private void Draw()
	{
		for (int i = 0; i < BarCount; i++)
		{
			// Bar i samples MinFrequency plus i steps, so the last bar sits one step below
			// MaxFrequency.
			_equalizerBars[i].transform.localScale = new Vector3(BarWidth, GetFrequencyValue(i * FrequencyStep + MinFrequency) * SampleScale);
		}
	}
		
	private void Enqueue(float[] samples)
	{
		for(int j = 0; j < _samplesSum.Length; j++)
		{
			_samplesSum[j] += samples[j];
		}
		_samplesQueue.Enqueue(samples);
	}
	
	private float[] Dequeue()
	{
		var samples = _samplesQueue.Dequeue();
		
		for(int j = 0; j < _samplesSum.Length; j++)
		{
			_samplesSum[j] -= samples[j];
		}	
		return samples;
	}
	
	private float GetFrequencyValue(float frequency)
	{
		// With QueueSize 5.38, the result is the sum of 6 frames less 0.38 of the oldest frame,
		// divided by 6. It is cosine-interpolated between the two neighbouring bins.
		float sampleIndexFloat = Freq2IndexFloat(frequency, _source.clip.frequency, _FFTSize);
		
		int sampleIndex1 = Mathf.FloorToInt(sampleIndexFloat);
		int sampleIndex2 = sampleIndex1 + 1;
		
		float t = sampleIndexFloat - sampleIndex1;
		
		return Interpolate(
			_samplesSum[sampleIndex1] - _samplesQueue.Peek()[sampleIndex1] * (QueueSize - ((int) QueueSize)), 
		    _samplesSum[sampleIndex2] - _samplesQueue.Peek()[sampleIndex2] * (QueueSize - ((int) QueueSize)),
			t) / ((int)(QueueSize + 1));
	}
	
	public static float Index2Freq(int i, float sampleRate, int nFFT)
	{
		// Each bin spans sampleRate / nFFT / 2 Hz, so 44100 Hz with 8192 bins gives about 2.69 Hz
		// and bin 100 sits near 269 Hz.
		return i * (sampleRate / nFFT / 2);
	}
	
	public static int Freq2Index(float freq, float sampleRate, int nFFT)
	{
		return (int) (freq / (sampleRate / nFFT / 2));
	}	
	
	public static float Freq2IndexFloat(float freq, float sampleRate, int nFFT)
	{
		return freq / (sampleRate / nFFT / 2);
	}
	
	private float Interpolate(float y1, float y2, float t)
	{
		// This is cosine easing: t of 0 gives y1, 1 gives y2, and 0.5 gives their mean.
		float cosT = (1 - Mathf.Cos(t * Mathf.PI)) / 2;
		return (y1 * (1 - cosT) + y2 * cosT);
	}
}
