using UnityEngine;

/// <summary>
/// This code implements the FFT algorithm.
/// The approach is rather non-C#-like in the sense that it uses objects that contain pointers to the next one,
/// so the elements form a chain that can be walked in order.
/// </summary>
public class FFT
{
	private int _power;
	private int _count;
	private FFTElement[] _elements;

	//This class holds each element of the FFT - the real and imaginary component, the pointer to the next element and the index
	//it is moved to by the bit reversal. These elements are created by the FFT constructor.
	private class FFTElement
	{
		public float Re;
		public float Im;
		public FFTElement NextElement;
		public int ReversalTarget;
	}

	/// <summary>
	/// count must be a power of two; the power is rounded, so 1024 gives 10, while other sizes
	/// break the butterflies and reversal.
	/// </summary>
	public FFT(int count)
	{
		_power = Mathf.RoundToInt(Mathf.Log(count, 2));
		_count = count;
		_elements = new FFTElement[_count];

		//First create all the elements in the samples array
		for (int i = 0; i < _count; i++)
		{
			_elements[i] = new FFTElement();
		}

		//Now loop the array again and set each element to point to its next neighbour
		for (int i = 0; i < _count - 1; i++)
		{
			_elements[i].NextElement = _elements[i + 1];
		}

		//Set the bit reversal target for each
		for (int i = 0; i < _count; i++)
		{
			// Precomputes where each element lands after bit reversal, e.g. with 8 elements index
			// 1 (001) goes to 4 (100).
			_elements[i].ReversalTarget = BitReverse(i, _power);
		}

	}

	/// <summary>
	/// Both arrays need at least count entries; results overwrite them in place in frequency order.
	/// </summary>
	public void Run(ref float[] reRef, ref float[] imRef, bool inverse = false)
	{
		int blockEnd = _count >> 1; // bitwise operation that divides the number of freq bins by 2
		int blockSize = _count >> 1;
		int delta = _count; // delta used to move between elements in each block
		float scale;
		int wIndex = 1;

		FFTElement currentElement = _elements[0];
		int idx = 0; //time domain index

		// The inverse transform divides by count on input so a forward then inverse run returns
		// the original samples.
		scale = inverse ? 1f / _count : 1f;

		while (currentElement != null)
		{
			currentElement.Re = scale * reRef[idx];
			currentElement.Im = scale * imRef[idx];
			currentElement = currentElement.NextElement;
			idx++;
		}

		// One pass per bit; blocks halve each pass, e.g. count 8 gives passes with half-blocks of
		// 4, 2 and 1.
		for (int i = 0; i < _power; i++)
		{
			float theta = wIndex * 2 * Mathf.PI / _count;
			if (!inverse)
			{
				// A negative angle gives the forward transform, a positive one the inverse.
				theta *= -1;
			}
			float wRe = Mathf.Cos(theta);
			float wIm = Mathf.Sin(theta);

			for (int j = 0; j < _count; j += delta)
			{
				FFTElement elem1 = _elements[j];
				FFTElement elem2 = _elements[j + blockSize];
				float wCurIm = 0;
				float wCurRe = 1;

				for (int k = 0; k < blockEnd; k++)
				{
					float reTemp1 = elem1.Re;
					float imTemp1 = elem1.Im;
					float reTemp2 = elem2.Re;
					float imTemp2 = elem2.Im;

					elem1.Re = reTemp1 + reTemp2;
					elem1.Im = imTemp1 + imTemp2;

					reTemp2 = reTemp1 - reTemp2;
					imTemp2 = imTemp1 - imTemp2;

					// The difference is rotated by the current twiddle factor; the sum is not.
					elem2.Re = reTemp2 * wCurRe - imTemp2 * wCurIm;
					elem2.Im = reTemp2 * wCurIm + imTemp2 * wCurRe;

					//The next two nodes for element 1 and element 2
					elem1 = elem1.NextElement;
					elem2 = elem2.NextElement;

					//Calculate new values for the angles
					float wCurReTemp = wCurRe;

					// Advances the twiddle factor by complex multiplication instead of calling Cos
					// and Sin for every k.
					wCurRe = wCurRe * wRe - wCurIm * wIm;
					wCurIm = wCurReTemp * wIm + wCurIm * wRe;
				}
			}

			blockEnd >>= 1; //bitshift by 1 equivalent to dividing by 2
			blockSize >>= 1;
			delta >>= 1;
			// Doubling wIndex doubles the angle step as blocks shrink.
			wIndex <<= 1; //bitshift by 1 equivalent to multiplying by 2
		}

		//Now we just need to do bit reversal swaps on our samples and the tranform is complete.
		currentElement = _elements[0];

		while (currentElement != null)
		{
			int target = currentElement.ReversalTarget;
			reRef[target] = currentElement.Re;
			imRef[target] = currentElement.Im;
			currentElement = currentElement.NextElement;
		}

	}

	int BitReverse(int x, int numBits)
	{
		int y = 0;

		for (int i = 0; i < numBits; i++)
		{
			y <<= 1;
			y |= (x & 0x0001);
			x >>= 1;
		}

		return y;
	}
}
