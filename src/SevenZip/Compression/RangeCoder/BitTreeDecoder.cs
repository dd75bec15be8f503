/*
 * Decodes fixed-width symbols with a binary tree of adaptive bit models, as in the LZMA range
 * coder. Decode reads the high bit first, ReverseDecode the low bit first, and the static overload
 * works on a slice of a shared array at startIndex.
 */
namespace SevenZip.Compression.RangeCoder
{
	internal struct BitTreeDecoder
	{
		BitDecoder[] Models;
		int NumBitLevels;

		public BitTreeDecoder (int numBitLevels)
		{
			NumBitLevels = numBitLevels;
			// Index 0 is unused and nodes start at 1, which is why Init starts there.
			Models = new BitDecoder[1 << numBitLevels];
		}

		public void Init ()
		{
			for (uint i = 1; i < (1 << NumBitLevels); i++)
				Models [i].Init ();
		}

		public uint Decode (Decoder rangeDecoder)
		{
			uint m = 1;
			for (int bitIndex = NumBitLevels; bitIndex > 0; bitIndex--)
				m = (m << 1) + Models [m].Decode (rangeDecoder);
			// For 3 levels and bits 1,0,1, m goes 1, 3, 6, 13, and removing the leading 8 gives 5.
			return m - ((uint)1 << NumBitLevels);
		}

		public uint ReverseDecode (Decoder rangeDecoder)
		{
			uint m = 1;
			uint symbol = 0;
			for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++) {
				uint bit = Models [m].Decode (rangeDecoder);
				m <<= 1;
				m += bit;
				symbol |= (bit << bitIndex);
			}
			return symbol;
		}

		public static uint ReverseDecode (BitDecoder[] Models, uint startIndex,
		                                  Decoder rangeDecoder, int NumBitLevels)
		{
			uint m = 1;
			uint symbol = 0;
			for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++) {
				uint bit = Models [startIndex + m].Decode (rangeDecoder);
				m <<= 1;
				m += bit;
				symbol |= (bit << bitIndex);
			}
			return symbol;
		}
	}
}
