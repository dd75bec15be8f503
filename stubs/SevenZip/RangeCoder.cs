// Stand-in for the LZMA SDK's range decoder (SevenZip.Compression.RangeCoder.Decoder and BitDecoder): a binary
// adaptive range decoder, with the members BitTreeDecoder uses.
using System.IO;

namespace SevenZip.Compression.RangeCoder
{
	class Decoder
	{
		const uint kTopValue = 1 << 24;
		public uint Range;
		public uint Code;
		public Stream Stream;

		// The coder writes a zero byte first, then the 4 bytes of the code.
		public void Init (Stream stream)
		{
			Stream = stream;
			Code = 0;
			Range = 0xFFFFFFFF;
			for (int i = 0; i < 5; i++)
				Code = (Code << 8) | (byte)Stream.ReadByte ();
		}

		public void Normalize ()
		{
			if (Range < kTopValue) {
				Code = (Code << 8) | (byte)Stream.ReadByte ();
				Range <<= 8;
			}
		}
	}

	/// <summary>
	/// One adaptive bit: Prob is the chance of a 0 in 11 bits, moved 1/32 of the way toward each decoded bit.
	/// </summary>
	struct BitDecoder
	{
		const int kNumBitModelTotalBits = 11;
		const uint kBitModelTotal = 1 << kNumBitModelTotalBits;
		const int kNumMoveBits = 5;

		uint Prob;

		public void Init ()
		{
			Prob = kBitModelTotal >> 1;
		}

		public uint Decode (Decoder rangeDecoder)
		{
			uint bound = (rangeDecoder.Range >> kNumBitModelTotalBits) * Prob;
			uint bit;
			if (rangeDecoder.Code < bound) {
				rangeDecoder.Range = bound;
				Prob += (kBitModelTotal - Prob) >> kNumMoveBits;
				bit = 0;
			} else {
				rangeDecoder.Range -= bound;
				rangeDecoder.Code -= bound;
				Prob -= Prob >> kNumMoveBits;
				bit = 1;
			}
			rangeDecoder.Normalize ();
			return bit;
		}
	}
}
