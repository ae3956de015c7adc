/*
 * Computes a SHA-512 digest over byte arrays fed in pieces, keeping all progress in one mutable
 * object. Init resets the state and loads the starting hash words. Update counts message bits,
 * buffers input in a 128-byte block and calls Compress each time that block fills. Compress mixes
 * the block into CurrentHash and sets Index back to zero, which both Update and Final depend on.
 * Final pads the last block with a 0x80 byte, zeros and the bit length, compresses it, writes 64
 * digest bytes and then Burns the state, so Init must run again before the next message.
 */
using System;
namespace SHA512_Crypto
{
/// <summary>
/// One instance holds one message's running state in its fields, so a single object can hash only
/// one message at a time; interleaving Update calls for two messages would mix them into one
/// digest.
/// </summary>
public class SHA512
{
	/// <summary>
	/// Eight 64-bit chaining words. Init loads them, each Compress adds its round results into
	/// them, and Final byte-swaps them in place before copying them out, so after Final they no
	/// longer hold usable chaining values.
	/// </summary>
	private ulong[] CurrentHash = new ulong[8];
	/// <summary>
	/// The 128-byte block being filled. Between calls, bytes at position Index and beyond are zero,
	/// because Burn and Compress clear the whole array; Final's padding relies on that.
	/// </summary>
	private byte[] HashBuffer = new byte[128];

	/// <summary>
	/// High 64 bits of the message length in bits; it changes only when Update detects a carry out
	/// of LenLo.
	/// </summary>
	private long	LenHi;
	/// <summary>
	/// Low 64 bits of the message length in bits, increased by eight per input byte in Update and
	/// written into bytes 120..127 of the final block.
	/// </summary>
	private long	LenLo;
	/// <summary>
	/// Number of bytes already in HashBuffer. Update compresses as soon as the block is full, so
	/// between calls Index stays in 0..127 and Final can always write the 0x80 byte at
	/// HashBuffer[Index].
	/// </summary>
	private uint	Index;

    //-----------------------------------------------------------------------------
	// Called to Swap the Byte Order of a 64-bit Value.
	public ulong SwapDWord(ulong a) 
	{ 
		// Each byte is masked in place and then moved by the distance to its mirror position: byte
		// 0 moves left 56 bits, byte 3 moves left 8, byte 4 moves right 8 and byte 7 moves right
		// 56. Example: 0x0102030405060708 becomes 0x0807060504030201.
		ulong b0 = a & 0x00000000000000FF;
		ulong b1 = a & 0x000000000000FF00;
		ulong b2 = a & 0x0000000000FF0000;
		ulong b3 = a & 0x00000000FF000000;
		ulong b4 = a & 0x000000FF00000000;
		ulong b5 = a & 0x0000FF0000000000;
		ulong b6 = a & 0x00FF000000000000;
		ulong b7 = a & 0xFF00000000000000;
							 
		return ((b0 << 56) | (b1 << 40) | (b2 << 24) | (b3 << 8) | (b4 >> 8) | (b5 >> 24) | (b6 >> 40) | (b7 >> 56)); 
	}

	//-----------------------------------------------------------------------------
	// Called to Initalize the SHA Context.
	public void Init() 
	{ 
		// Burn zeros the length counters, Index, the block buffer and the hash words first, so a
		// reused instance starts clean; the starting values are loaded after that, because Burn
		// would otherwise clear them.
		Burn(); 

		// Load Magic Initialization Constants.
		CurrentHash[0] = 0x6a09e667f3bcc908;
		// These eight words are the SHA-512 starting hash values; Compress adds into them, so all
		// eight must be set before the first Update.
		CurrentHash[1] = 0xbb67ae8584caa73b;
		CurrentHash[2] = 0x3c6ef372fe94f82b;
		CurrentHash[3] = 0xa54ff53a5f1d36f1;
		CurrentHash[4] = 0x510e527fade682d1;
		CurrentHash[5] = 0x9b05688c2b3e6c1f;
		CurrentHash[6] = 0x1f83d9abfb41bd6b;
		CurrentHash[7] = 0x5be0cd19137e2179;
	}

	//-----------------------------------------------------------------------------
	// Called to Finalize the Hash and get the Digest.
	public void Final(byte[] Digest) 
	{ 
		// Append the '1' bit.
		HashBuffer[Index] = 0x80;
		
		// Check for 'special' case.
		if(Index >= 112)
			Compress();

		// Store the length of input data (in bits)
		// The length is stored big-endian, with all eight bytes of LenHi in bytes 112..119 and
		// all eight of LenLo in bytes 120..127. Example: a 3-byte message gives LenLo = 24, so
		// byte 127 = 0x18.
		HashBuffer[112] = (byte)((LenHi >> 56) & 0x00000000000000FF);
		HashBuffer[113] = (byte)((LenHi & 0x00FF000000000000) >> 48);
		HashBuffer[114] = (byte)((LenHi & 0x0000FF0000000000) >> 40);
		HashBuffer[115] = (byte)((LenHi & 0x000000FF00000000) >> 32);
		HashBuffer[116] = (byte)((LenHi & 0x00000000FF000000) >> 24);
		HashBuffer[117] = (byte)((LenHi & 0x0000000000FF0000) >> 16);
		HashBuffer[118] = (byte)((LenHi & 0x000000000000FF00) >> 8);
		HashBuffer[119] = (byte)((LenHi & 0x00000000000000FF));
		// As with LenHi, the top byte is shifted down first and then masked. LenLo is signed, so
		// the right shift can bring in sign bits, and the 0xFF mask drops them.
		HashBuffer[120] = (byte)((LenLo >> 56) & 0x00000000000000FF);
		HashBuffer[121] = (byte)((LenLo & 0x00FF000000000000) >> 48);
		HashBuffer[122] = (byte)((LenLo & 0x0000FF0000000000) >> 40);
		HashBuffer[123] = (byte)((LenLo & 0x000000FF00000000) >> 32);
		HashBuffer[124] = (byte)((LenLo & 0x00000000FF000000) >> 24);
		HashBuffer[125] = (byte)((LenLo & 0x0000000000FF0000) >> 16);
		HashBuffer[126] = (byte)((LenLo & 0x000000000000FF00) >> 8);
		HashBuffer[127] = (byte)((LenLo & 0x00000000000000FF));

		// This compresses the block that holds the length. When Index was 112 or more, the 0x80
		// byte sat where the length goes, so the earlier Compress flushed that block and left a
		// zeroed buffer. Example: a 120-byte message puts 0x80 at 120, flushes that block, then
		// writes the length into an otherwise zero block.
		Compress();

		// Store the hash.
		CurrentHash[0] = SwapDWord(CurrentHash[0]);
		CurrentHash[1] = SwapDWord(CurrentHash[1]);
		CurrentHash[2] = SwapDWord(CurrentHash[2]);
		CurrentHash[3] = SwapDWord(CurrentHash[3]);
		CurrentHash[4] = SwapDWord(CurrentHash[4]);
		CurrentHash[5] = SwapDWord(CurrentHash[5]);
		CurrentHash[6] = SwapDWord(CurrentHash[6]);
		CurrentHash[7] = SwapDWord(CurrentHash[7]);

		// BlockCopy copies raw memory in host byte order, so the swaps above make the 64 output
		// bytes come out most-significant byte first when the host is little-endian. Digest must
		// have room for 64 bytes or BlockCopy throws.
		Buffer.BlockCopy(CurrentHash, 0, Digest, 0, CurrentHash.Length * 8);

		// Clear work variables.
		Burn();
	}

	//-----------------------------------------------------------------------------
	// Called to Burn the any information stored in the SHA Context
	public void Burn() 
	{ 
		// Burn clears all state, including CurrentHash. After it runs, hashing needs Init again;
		// Update without Init would start from all-zero chaining words.
		LenHi	= 0;
		LenLo	= 0;
		Index	= 0;

		// Clearing the whole buffer sets up the rule that bytes past Index are zero, which Final's
		// padding needs.
		Array.Clear(HashBuffer, 0, HashBuffer.Length); 
		Array.Clear(CurrentHash, 0, CurrentHash.Length);
	}

	//-----------------------------------------------------------------------------
	// Compress 1024-bits.
	public void Compress() 
	{ 
		// Working variables a..h hold the eight state words; t and T are the two per-round
		// temporaries.
		ulong a;
		ulong b;
		ulong c;
		ulong d;
		ulong e;
		ulong f;
		ulong g;
		ulong h;
		ulong t;
		ulong T;
		// The message schedule: the first 16 words come from the block and the other 64 are
		// derived from them. It is allocated anew on each call and cleared at the end.
		ulong[] W = new ulong[80];

		// Set the data pointer.
		Index = 0;

		// Initalize the eight working variables with the current hash.
		a = CurrentHash[0];
		b = CurrentHash[1];
		c = CurrentHash[2];
		d = CurrentHash[3];
		e = CurrentHash[4];
		f = CurrentHash[5];
		g = CurrentHash[6];
		h = CurrentHash[7];

		// This copies all 128 buffer bytes into W[0..15] in host memory order. It overwrites only
		// the first 16 words, and the loop below fills the rest.
		Buffer.BlockCopy(HashBuffer, 0, W, 0, HashBuffer.Length);

		for (uint j = 0; j < 16; j++) 
		{
			// Swapping turns each word into the block's eight bytes read most-significant first,
			// which matches the big-endian word order the length bytes in Final use, on a
			// little-endian host.
			W[j] = SwapDWord(W[j]);
		}

		// Extend the sixteen 64-bit words into eighty 64-bit words.
		for(uint j = 16; j < 80; j++) 
		{
			// Each new word is sigma1(W[j-2]) + W[j-7] + sigma0(W[j-15]) + W[j-16]. sigma1 is
			// rotate-right 19 xor rotate-right 61 xor shift-right 6, and sigma0 is rotate-right 1
			// xor rotate-right 8 xor shift-right 7. Each rotate is written as (x >> n) | (x << (64
			// - n)). All sums wrap modulo 2^64 as ulong arithmetic does in an unchecked context.
			W[j] = (((W[j - 2] >> 19) | (W[j - 2] << 45)) ^ ((W[j - 2] >> 61) | (W[j - 2] << 3)) ^ (W[j - 2] >> 6)) 
				+ W[j - 7]
				+ (((W[j - 15] >> 1) | (W[j - 15] << 63)) ^ ((W[j - 15] >> 8) | (W[j - 15] << 56)) ^ (W[j - 15] >> 7)) 
				+ W[j - 16];
		}
		
		// Main loop.
		t = h + ((e >> 14 | e << 50) ^ (e >> 18 | e << 46) ^ (e >> 41 | e << 23)) + ((e & f) ^ (~e & g)) + 0x428a2f98d728ae22 + W[0];
		// In each round, t is h + Sigma1(e) + Ch(e,f,g) + round constant + W[i], with Sigma1 built
		// from rotations 14, 18 and 41. T is Sigma0(a) + Maj(a,b,c), with Sigma0 built from
		// rotations 28, 34 and 39, and Maj written as the xor of the three pairwise ANDs.
		T = ((a >> 28 | a << 36) ^ (a >> 34 | a << 30) ^ (a >> 39 | a << 25)) + ((a & b) ^ (a & c) ^ (b & c));
		// The word playing d absorbs t, and the word playing h becomes the new top word t + T. The
		// variables are never shifted; instead, each following round renames their roles by one
		// position.
		d = d + t;
		h = t + T;
		// In round two the roles move along: h now acts as a, d as e, and g as h. After eight
		// rounds every name is back in its own role.
		t = g + ((d >> 14 | d << 50) ^ (d >> 18 | d << 46) ^ (d >> 41 | d << 23)) + ((d & e) ^ (~d & f)) + 0x7137449123ef65cd + W[1];
		T = ((h >> 28 | h << 36) ^ (h >> 34 | h << 30) ^ (h >> 39 | h << 25)) + ((h & a) ^ (h & b) ^ (a & b));
		c = c + t;
		g = t + T;
		t = f + ((c >> 14 | c << 50) ^ (c >> 18 | c << 46) ^ (c >> 41 | c << 23)) + ((c & d) ^ (~c & e)) + 0xb5c0fbcfec4d3b2f + W[2];
		T = ((g >> 28 | g << 36) ^ (g >> 34 | g << 30) ^ (g >> 39 | g << 25)) + ((g & h) ^ (g & a) ^ (h & a));
		b = b + t;
		f = t + T;
		t = e + ((b >> 14 | b << 50) ^ (b >> 18 | b << 46) ^ (b >> 41 | b << 23)) + ((b & c) ^ (~b & d)) + 0xe9b5dba58189dbbc + W[3];
		T = ((f >> 28 | f << 36) ^ (f >> 34 | f << 30) ^ (f >> 39 | f << 25)) + ((f & g) ^ (f & h) ^ (g & h));
		a = a + t;
		e = t + T;
		t = d + ((a >> 14 | a << 50) ^ (a >> 18 | a << 46) ^ (a >> 41 | a << 23)) + ((a & b) ^ (~a & c)) + 0x3956c25bf348b538 + W[4];
		T = ((e >> 28 | e << 36) ^ (e >> 34 | e << 30) ^ (e >> 39 | e << 25)) + ((e & f) ^ (e & g) ^ (f & g));
		h = h + t;
		d = t + T;
		t = c + ((h >> 14 | h << 50) ^ (h >> 18 | h << 46) ^ (h >> 41 | h << 23)) + ((h & a) ^ (~h & b)) + 0x59f111f1b605d019 + W[5];
		T = ((d >> 28 | d << 36) ^ (d >> 34 | d << 30) ^ (d >> 39 | d << 25)) + ((d & e) ^ (d & f) ^ (e & f));
		g = g + t;
		c = t + T;
		t = b + ((g >> 14 | g << 50) ^ (g >> 18 | g << 46) ^ (g >> 41 | g << 23)) + ((g & h) ^ (~g & a)) + 0x923f82a4af194f9b + W[6];
		T = ((c >> 28 | c << 36) ^ (c >> 34 | c << 30) ^ (c >> 39 | c << 25)) + ((c & d) ^ (c & e) ^ (d & e));
		f = f + t;
		b = t + T;
		t = a + ((f >> 14 | f << 50) ^ (f >> 18 | f << 46) ^ (f >> 41 | f << 23)) + ((f & g) ^ (~f & h)) + 0xab1c5ed5da6d8118 + W[7];
		T = ((b >> 28 | b << 36) ^ (b >> 34 | b << 30) ^ (b >> 39 | b << 25)) + ((b & c) ^ (b & d) ^ (c & d));
		e = e + t;
		a = t + T;
		// Round eight starts the same pattern again with the original names. Because 80 rounds
		// make ten full cycles of eight, a..h end in the positions that match CurrentHash[0..7].
		t = h + ((e >> 14 | e << 50) ^ (e >> 18 | e << 46) ^ (e >> 41 | e << 23)) + ((e & f) ^ (~e & g)) + 0xd807aa98a3030242 + W[8];
		T = ((a >> 28 | a << 36) ^ (a >> 34 | a << 30) ^ (a >> 39 | a << 25)) + ((a & b) ^ (a & c) ^ (b & c));
		d = d + t;
		h = t + T;
		t = g + ((d >> 14 | d << 50) ^ (d >> 18 | d << 46) ^ (d >> 41 | d << 23)) + ((d & e) ^ (~d & f)) + 0x12835b0145706fbe + W[9];
		T = ((h >> 28 | h << 36) ^ (h >> 34 | h << 30) ^ (h >> 39 | h << 25)) + ((h & a) ^ (h & b) ^ (a & b));
		c = c + t;
		g = t + T;
		t = f + ((c >> 14 | c << 50) ^ (c >> 18 | c << 46) ^ (c >> 41 | c << 23)) + ((c & d) ^ (~c & e)) + 0x243185be4ee4b28c + W[10];
		T = ((g >> 28 | g << 36) ^ (g >> 34 | g << 30) ^ (g >> 39 | g << 25)) + ((g & h) ^ (g & a) ^ (h & a));
		b = b + t;
		f = t + T;
		t = e + ((b >> 14 | b << 50) ^ (b >> 18 | b << 46) ^ (b >> 41 | b << 23)) + ((b & c) ^ (~b & d)) + 0x550c7dc3d5ffb4e2 + W[11];
		T = ((f >> 28 | f << 36) ^ (f >> 34 | f << 30) ^ (f >> 39 | f << 25)) + ((f & g) ^ (f & h) ^ (g & h));
		a = a + t;
		e = t + T;
		t = d + ((a >> 14 | a << 50) ^ (a >> 18 | a << 46) ^ (a >> 41 | a << 23)) + ((a & b) ^ (~a & c)) + 0x72be5d74f27b896f + W[12];
		T = ((e >> 28 | e << 36) ^ (e >> 34 | e << 30) ^ (e >> 39 | e << 25)) + ((e & f) ^ (e & g) ^ (f & g));
		h = h + t;
		d = t + T;
		t = c + ((h >> 14 | h << 50) ^ (h >> 18 | h << 46) ^ (h >> 41 | h << 23)) + ((h & a) ^ (~h & b)) + 0x80deb1fe3b1696b1 + W[13];
		T = ((d >> 28 | d << 36) ^ (d >> 34 | d << 30) ^ (d >> 39 | d << 25)) + ((d & e) ^ (d & f) ^ (e & f));
		g = g + t;
		c = t + T;
		t = b + ((g >> 14 | g << 50) ^ (g >> 18 | g << 46) ^ (g >> 41 | g << 23)) + ((g & h) ^ (~g & a)) + 0x9bdc06a725c71235 + W[14];
		T = ((c >> 28 | c << 36) ^ (c >> 34 | c << 30) ^ (c >> 39 | c << 25)) + ((c & d) ^ (c & e) ^ (d & e));
		f = f + t;
		b = t + T;
		t = a + ((f >> 14 | f << 50) ^ (f >> 18 | f << 46) ^ (f >> 41 | f << 23)) + ((f & g) ^ (~f & h)) + 0xc19bf174cf692694 + W[15];
		T = ((b >> 28 | b << 36) ^ (b >> 34 | b << 30) ^ (b >> 39 | b << 25)) + ((b & c) ^ (b & d) ^ (c & d));
		e = e + t;
		a = t + T;
		t = h + ((e >> 14 | e << 50) ^ (e >> 18 | e << 46) ^ (e >> 41 | e << 23)) + ((e & f) ^ (~e & g)) + 0xe49b69c19ef14ad2 + W[16];
		T = ((a >> 28 | a << 36) ^ (a >> 34 | a << 30) ^ (a >> 39 | a << 25)) + ((a & b) ^ (a & c) ^ (b & c));
		d = d + t;
		h = t + T;
		t = g + ((d >> 14 | d << 50) ^ (d >> 18 | d << 46) ^ (d >> 41 | d << 23)) + ((d & e) ^ (~d & f)) + 0xefbe4786384f25e3 + W[17];
		T = ((h >> 28 | h << 36) ^ (h >> 34 | h << 30) ^ (h >> 39 | h << 25)) + ((h & a) ^ (h & b) ^ (a & b));
		c = c + t;
		g = t + T;
		t = f + ((c >> 14 | c << 50) ^ (c >> 18 | c << 46) ^ (c >> 41 | c << 23)) + ((c & d) ^ (~c & e)) + 0x0fc19dc68b8cd5b5 + W[18];
		T = ((g >> 28 | g << 36) ^ (g >> 34 | g << 30) ^ (g >> 39 | g << 25)) + ((g & h) ^ (g & a) ^ (h & a));
		b = b + t;
		f = t + T;
		t = e + ((b >> 14 | b << 50) ^ (b >> 18 | b << 46) ^ (b >> 41 | b << 23)) + ((b & c) ^ (~b & d)) + 0x240ca1cc77ac9c65 + W[19];
		T = ((f >> 28 | f << 36) ^ (f >> 34 | f << 30) ^ (f >> 39 | f << 25)) + ((f & g) ^ (f & h) ^ (g & h));
		a = a + t;
		e = t + T;
		t = d + ((a >> 14 | a << 50) ^ (a >> 18 | a << 46) ^ (a >> 41 | a << 23)) + ((a & b) ^ (~a & c)) + 0x2de92c6f592b0275 + W[20];
		T = ((e >> 28 | e << 36) ^ (e >> 34 | e << 30) ^ (e >> 39 | e << 25)) + ((e & f) ^ (e & g) ^ (f & g));
		h = h + t;
		d = t + T;
		t = c + ((h >> 14 | h << 50) ^ (h >> 18 | h << 46) ^ (h >> 41 | h << 23)) + ((h & a) ^ (~h & b)) + 0x4a7484aa6ea6e483 + W[21];
		T = ((d >> 28 | d << 36) ^ (d >> 34 | d << 30) ^ (d >> 39 | d << 25)) + ((d & e) ^ (d & f) ^ (e & f));
		g = g + t;
		c = t + T;
		t = b + ((g >> 14 | g << 50) ^ (g >> 18 | g << 46) ^ (g >> 41 | g << 23)) + ((g & h) ^ (~g & a)) + 0x5cb0a9dcbd41fbd4 + W[22];
		T = ((c >> 28 | c << 36) ^ (c >> 34 | c << 30) ^ (c >> 39 | c << 25)) + ((c & d) ^ (c & e) ^ (d & e));
		f = f + t;
		b = t + T;
		t = a + ((f >> 14 | f << 50) ^ (f >> 18 | f << 46) ^ (f >> 41 | f << 23)) + ((f & g) ^ (~f & h)) + 0x76f988da831153b5 + W[23];
		T = ((b >> 28 | b << 36) ^ (b >> 34 | b << 30) ^ (b >> 39 | b << 25)) + ((b & c) ^ (b & d) ^ (c & d));
		e = e + t;
		a = t + T;
		t = h + ((e >> 14 | e << 50) ^ (e >> 18 | e << 46) ^ (e >> 41 | e << 23)) + ((e & f) ^ (~e & g)) + 0x983e5152ee66dfab + W[24];
		T = ((a >> 28 | a << 36) ^ (a >> 34 | a << 30) ^ (a >> 39 | a << 25)) + ((a & b) ^ (a & c) ^ (b & c));
		d = d + t;
		h = t + T;
		t = g + ((d >> 14 | d << 50) ^ (d >> 18 | d << 46) ^ (d >> 41 | d << 23)) + ((d & e) ^ (~d & f)) + 0xa831c66d2db43210 + W[25];
		T = ((h >> 28 | h << 36) ^ (h >> 34 | h << 30) ^ (h >> 39 | h << 25)) + ((h & a) ^ (h & b) ^ (a & b));
		c = c + t;
		g = t + T;
		t = f + ((c >> 14 | c << 50) ^ (c >> 18 | c << 46) ^ (c >> 41 | c << 23)) + ((c & d) ^ (~c & e)) + 0xb00327c898fb213f + W[26];
		T = ((g >> 28 | g << 36) ^ (g >> 34 | g << 30) ^ (g >> 39 | g << 25)) + ((g & h) ^ (g & a) ^ (h & a));
		b = b + t;
		f = t + T;
		t = e + ((b >> 14 | b << 50) ^ (b >> 18 | b << 46) ^ (b >> 41 | b << 23)) + ((b & c) ^ (~b & d)) + 0xbf597fc7beef0ee4 + W[27];
		T = ((f >> 28 | f << 36) ^ (f >> 34 | f << 30) ^ (f >> 39 | f << 25)) + ((f & g) ^ (f & h) ^ (g & h));
		a = a + t;
		e = t + T;
		t = d + ((a >> 14 | a << 50) ^ (a >> 18 | a << 46) ^ (a >> 41 | a << 23)) + ((a & b) ^ (~a & c)) + 0xc6e00bf33da88fc2 + W[28];
		T = ((e >> 28 | e << 36) ^ (e >> 34 | e << 30) ^ (e >> 39 | e << 25)) + ((e & f) ^ (e & g) ^ (f & g));
		h = h + t;
		d = t + T;
		t = c + ((h >> 14 | h << 50) ^ (h >> 18 | h << 46) ^ (h >> 41 | h << 23)) + ((h & a) ^ (~h & b)) + 0xd5a79147930aa725 + W[29];
		T = ((d >> 28 | d << 36) ^ (d >> 34 | d << 30) ^ (d >> 39 | d << 25)) + ((d & e) ^ (d & f) ^ (e & f));
		g = g + t;
		c = t + T;
		t = b + ((g >> 14 | g << 50) ^ (g >> 18 | g << 46) ^ (g >> 41 | g << 23)) + ((g & h) ^ (~g & a)) + 0x06ca6351e003826f + W[30];
		T = ((c >> 28 | c << 36) ^ (c >> 34 | c << 30) ^ (c >> 39 | c << 25)) + ((c & d) ^ (c & e) ^ (d & e));
		f = f + t;
		b = t + T;
		t = a + ((f >> 14 | f << 50) ^ (f >> 18 | f << 46) ^ (f >> 41 | f << 23)) + ((f & g) ^ (~f & h)) + 0x142929670a0e6e70 + W[31];
		T = ((b >> 28 | b << 36) ^ (b >> 34 | b << 30) ^ (b >> 39 | b << 25)) + ((b & c) ^ (b & d) ^ (c & d));
		e = e + t;
		a = t + T;
		t = h + ((e >> 14 | e << 50) ^ (e >> 18 | e << 46) ^ (e >> 41 | e << 23)) + ((e & f) ^ (~e & g)) + 0x27b70a8546d22ffc + W[32];
		T = ((a >> 28 | a << 36) ^ (a >> 34 | a << 30) ^ (a >> 39 | a << 25)) + ((a & b) ^ (a & c) ^ (b & c));
		d = d + t;
		h = t + T;
		t = g + ((d >> 14 | d << 50) ^ (d >> 18 | d << 46) ^ (d >> 41 | d << 23)) + ((d & e) ^ (~d & f)) + 0x2e1b21385c26c926 + W[33];
		T = ((h >> 28 | h << 36) ^ (h >> 34 | h << 30) ^ (h >> 39 | h << 25)) + ((h & a) ^ (h & b) ^ (a & b));
		c = c + t;
		g = t + T;
		t = f + ((c >> 14 | c << 50) ^ (c >> 18 | c << 46) ^ (c >> 41 | c << 23)) + ((c & d) ^ (~c & e)) + 0x4d2c6dfc5ac42aed + W[34];
		T = ((g >> 28 | g << 36) ^ (g >> 34 | g << 30) ^ (g >> 39 | g << 25)) + ((g & h) ^ (g & a) ^ (h & a));
		b = b + t;
		f = t + T;
		t = e + ((b >> 14 | b << 50) ^ (b >> 18 | b << 46) ^ (b >> 41 | b << 23)) + ((b & c) ^ (~b & d)) + 0x53380d139d95b3df + W[35];
		T = ((f >> 28 | f << 36) ^ (f >> 34 | f << 30) ^ (f >> 39 | f << 25)) + ((f & g) ^ (f & h) ^ (g & h));
		a = a + t;
		e = t + T;
		t = d + ((a >> 14 | a << 50) ^ (a >> 18 | a << 46) ^ (a >> 41 | a << 23)) + ((a & b) ^ (~a & c)) + 0x650a73548baf63de + W[36];
		T = ((e >> 28 | e << 36) ^ (e >> 34 | e << 30) ^ (e >> 39 | e << 25)) + ((e & f) ^ (e & g) ^ (f & g));
		h = h + t;
		d = t + T;
		t = c + ((h >> 14 | h << 50) ^ (h >> 18 | h << 46) ^ (h >> 41 | h << 23)) + ((h & a) ^ (~h & b)) + 0x766a0abb3c77b2a8 + W[37];
		T = ((d >> 28 | d << 36) ^ (d >> 34 | d << 30) ^ (d >> 39 | d << 25)) + ((d & e) ^ (d & f) ^ (e & f));
		g = g + t;
		c = t + T;
		t = b + ((g >> 14 | g << 50) ^ (g >> 18 | g << 46) ^ (g >> 41 | g << 23)) + ((g & h) ^ (~g & a)) + 0x81c2c92e47edaee6 + W[38];
		T = ((c >> 28 | c << 36) ^ (c >> 34 | c << 30) ^ (c >> 39 | c << 25)) + ((c & d) ^ (c & e) ^ (d & e));
		f = f + t;
		b = t + T;
		t = a + ((f >> 14 | f << 50) ^ (f >> 18 | f << 46) ^ (f >> 41 | f << 23)) + ((f & g) ^ (~f & h)) + 0x92722c851482353b + W[39];
		T = ((b >> 28 | b << 36) ^ (b >> 34 | b << 30) ^ (b >> 39 | b << 25)) + ((b & c) ^ (b & d) ^ (c & d));
		e = e + t;
		a = t + T;
		t = h + ((e >> 14 | e << 50) ^ (e >> 18 | e << 46) ^ (e >> 41 | e << 23)) + ((e & f) ^ (~e & g)) + 0xa2bfe8a14cf10364 + W[40];
		T = ((a >> 28 | a << 36) ^ (a >> 34 | a << 30) ^ (a >> 39 | a << 25)) + ((a & b) ^ (a & c) ^ (b & c));
		d = d + t;
		h = t + T;
		t = g + ((d >> 14 | d << 50) ^ (d >> 18 | d << 46) ^ (d >> 41 | d << 23)) + ((d & e) ^ (~d & f)) + 0xa81a664bbc423001 + W[41];
		T = ((h >> 28 | h << 36) ^ (h >> 34 | h << 30) ^ (h >> 39 | h << 25)) + ((h & a) ^ (h & b) ^ (a & b));
		c = c + t;
		g = t + T;
		t = f + ((c >> 14 | c << 50) ^ (c >> 18 | c << 46) ^ (c >> 41 | c << 23)) + ((c & d) ^ (~c & e)) + 0xc24b8b70d0f89791 + W[42];
		T = ((g >> 28 | g << 36) ^ (g >> 34 | g << 30) ^ (g >> 39 | g << 25)) + ((g & h) ^ (g & a) ^ (h & a));
		b = b + t;
		f = t + T;
		t = e + ((b >> 14 | b << 50) ^ (b >> 18 | b << 46) ^ (b >> 41 | b << 23)) + ((b & c) ^ (~b & d)) + 0xc76c51a30654be30 + W[43];
		T = ((f >> 28 | f << 36) ^ (f >> 34 | f << 30) ^ (f >> 39 | f << 25)) + ((f & g) ^ (f & h) ^ (g & h));
		a = a + t;
		e = t + T;
		t = d + ((a >> 14 | a << 50) ^ (a >> 18 | a << 46) ^ (a >> 41 | a << 23)) + ((a & b) ^ (~a & c)) + 0xd192e819d6ef5218 + W[44];
		T = ((e >> 28 | e << 36) ^ (e >> 34 | e << 30) ^ (e >> 39 | e << 25)) + ((e & f) ^ (e & g) ^ (f & g));
		h = h + t;
		d = t + T;
		t = c + ((h >> 14 | h << 50) ^ (h >> 18 | h << 46) ^ (h >> 41 | h << 23)) + ((h & a) ^ (~h & b)) + 0xd69906245565a910 + W[45];
		T = ((d >> 28 | d << 36) ^ (d >> 34 | d << 30) ^ (d >> 39 | d << 25)) + ((d & e) ^ (d & f) ^ (e & f));
		g = g + t;
		c = t + T;
		t = b + ((g >> 14 | g << 50) ^ (g >> 18 | g << 46) ^ (g >> 41 | g << 23)) + ((g & h) ^ (~g & a)) + 0xf40e35855771202a + W[46];
		T = ((c >> 28 | c << 36) ^ (c >> 34 | c << 30) ^ (c >> 39 | c << 25)) + ((c & d) ^ (c & e) ^ (d & e));
		f = f + t;
		b = t + T;
		t = a + ((f >> 14 | f << 50) ^ (f >> 18 | f << 46) ^ (f >> 41 | f << 23)) + ((f & g) ^ (~f & h)) + 0x106aa07032bbd1b8 + W[47];
		T = ((b >> 28 | b << 36) ^ (b >> 34 | b << 30) ^ (b >> 39 | b << 25)) + ((b & c) ^ (b & d) ^ (c & d));
		e = e + t;
		a = t + T;
		t = h + ((e >> 14 | e << 50) ^ (e >> 18 | e << 46) ^ (e >> 41 | e << 23)) + ((e & f) ^ (~e & g)) + 0x19a4c116b8d2d0c8 + W[48];
		T = ((a >> 28 | a << 36) ^ (a >> 34 | a << 30) ^ (a >> 39 | a << 25)) + ((a & b) ^ (a & c) ^ (b & c));
		d = d + t;
		h = t + T;
		t = g + ((d >> 14 | d << 50) ^ (d >> 18 | d << 46) ^ (d >> 41 | d << 23)) + ((d & e) ^ (~d & f)) + 0x1e376c085141ab53 + W[49];
		T = ((h >> 28 | h << 36) ^ (h >> 34 | h << 30) ^ (h >> 39 | h << 25)) + ((h & a) ^ (h & b) ^ (a & b));
		c = c + t;
		g = t + T;
		t = f + ((c >> 14 | c << 50) ^ (c >> 18 | c << 46) ^ (c >> 41 | c << 23)) + ((c & d) ^ (~c & e)) + 0x2748774cdf8eeb99 + W[50];
		T = ((g >> 28 | g << 36) ^ (g >> 34 | g << 30) ^ (g >> 39 | g << 25)) + ((g & h) ^ (g & a) ^ (h & a));
		b = b + t;
		f = t + T;
		t = e + ((b >> 14 | b << 50) ^ (b >> 18 | b << 46) ^ (b >> 41 | b << 23)) + ((b & c) ^ (~b & d)) + 0x34b0bcb5e19b48a8 + W[51];
		T = ((f >> 28 | f << 36) ^ (f >> 34 | f << 30) ^ (f >> 39 | f << 25)) + ((f & g) ^ (f & h) ^ (g & h));
		a = a + t;
		e = t + T;
		t = d + ((a >> 14 | a << 50) ^ (a >> 18 | a << 46) ^ (a >> 41 | a << 23)) + ((a & b) ^ (~a & c)) + 0x391c0cb3c5c95a63 + W[52];
		T = ((e >> 28 | e << 36) ^ (e >> 34 | e << 30) ^ (e >> 39 | e << 25)) + ((e & f) ^ (e & g) ^ (f & g));
		h = h + t;
		d = t + T;
		t = c + ((h >> 14 | h << 50) ^ (h >> 18 | h << 46) ^ (h >> 41 | h << 23)) + ((h & a) ^ (~h & b)) + 0x4ed8aa4ae3418acb + W[53];
		T = ((d >> 28 | d << 36) ^ (d >> 34 | d << 30) ^ (d >> 39 | d << 25)) + ((d & e) ^ (d & f) ^ (e & f));
		g = g + t;
		c = t + T;
		t = b + ((g >> 14 | g << 50) ^ (g >> 18 | g << 46) ^ (g >> 41 | g << 23)) + ((g & h) ^ (~g & a)) + 0x5b9cca4f7763e373 + W[54];
		T = ((c >> 28 | c << 36) ^ (c >> 34 | c << 30) ^ (c >> 39 | c << 25)) + ((c & d) ^ (c & e) ^ (d & e));
		f = f + t;
		b = t + T;
		t = a + ((f >> 14 | f << 50) ^ (f >> 18 | f << 46) ^ (f >> 41 | f << 23)) + ((f & g) ^ (~f & h)) + 0x682e6ff3d6b2b8a3 + W[55];
		T = ((b >> 28 | b << 36) ^ (b >> 34 | b << 30) ^ (b >> 39 | b << 25)) + ((b & c) ^ (b & d) ^ (c & d));
		e = e + t;
		a = t + T;
		t = h + ((e >> 14 | e << 50) ^ (e >> 18 | e << 46) ^ (e >> 41 | e << 23)) + ((e & f) ^ (~e & g)) + 0x748f82ee5defb2fc + W[56];
		T = ((a >> 28 | a << 36) ^ (a >> 34 | a << 30) ^ (a >> 39 | a << 25)) + ((a & b) ^ (a & c) ^ (b & c));
		d = d + t;
		h = t + T;
		t = g + ((d >> 14 | d << 50) ^ (d >> 18 | d << 46) ^ (d >> 41 | d << 23)) + ((d & e) ^ (~d & f)) + 0x78a5636f43172f60 + W[57];
		T = ((h >> 28 | h << 36) ^ (h >> 34 | h << 30) ^ (h >> 39 | h << 25)) + ((h & a) ^ (h & b) ^ (a & b));
		c = c + t;
		g = t + T;
		t = f + ((c >> 14 | c << 50) ^ (c >> 18 | c << 46) ^ (c >> 41 | c << 23)) + ((c & d) ^ (~c & e)) + 0x84c87814a1f0ab72 + W[58];
		T = ((g >> 28 | g << 36) ^ (g >> 34 | g << 30) ^ (g >> 39 | g << 25)) + ((g & h) ^ (g & a) ^ (h & a));
		b = b + t;
		f = t + T;
		t = e + ((b >> 14 | b << 50) ^ (b >> 18 | b << 46) ^ (b >> 41 | b << 23)) + ((b & c) ^ (~b & d)) + 0x8cc702081a6439ec + W[59];
		T = ((f >> 28 | f << 36) ^ (f >> 34 | f << 30) ^ (f >> 39 | f << 25)) + ((f & g) ^ (f & h) ^ (g & h));
		a = a + t;
		e = t + T;
		t = d + ((a >> 14 | a << 50) ^ (a >> 18 | a << 46) ^ (a >> 41 | a << 23)) + ((a & b) ^ (~a & c)) + 0x90befffa23631e28 + W[60];
		T = ((e >> 28 | e << 36) ^ (e >> 34 | e << 30) ^ (e >> 39 | e << 25)) + ((e & f) ^ (e & g) ^ (f & g));
		h = h + t;
		d = t + T;
		t = c + ((h >> 14 | h << 50) ^ (h >> 18 | h << 46) ^ (h >> 41 | h << 23)) + ((h & a) ^ (~h & b)) + 0xa4506cebde82bde9 + W[61];
		T = ((d >> 28 | d << 36) ^ (d >> 34 | d << 30) ^ (d >> 39 | d << 25)) + ((d & e) ^ (d & f) ^ (e & f));
		g = g + t;
		c = t + T;
		t = b + ((g >> 14 | g << 50) ^ (g >> 18 | g << 46) ^ (g >> 41 | g << 23)) + ((g & h) ^ (~g & a)) + 0xbef9a3f7b2c67915 + W[62];
		T = ((c >> 28 | c << 36) ^ (c >> 34 | c << 30) ^ (c >> 39 | c << 25)) + ((c & d) ^ (c & e) ^ (d & e));
		f = f + t;
		b = t + T;
		t = a + ((f >> 14 | f << 50) ^ (f >> 18 | f << 46) ^ (f >> 41 | f << 23)) + ((f & g) ^ (~f & h)) + 0xc67178f2e372532b + W[63];
		T = ((b >> 28 | b << 36) ^ (b >> 34 | b << 30) ^ (b >> 39 | b << 25)) + ((b & c) ^ (b & d) ^ (c & d));
		e = e + t;
		a = t + T;
		t = h + ((e >> 14 | e << 50) ^ (e >> 18 | e << 46) ^ (e >> 41 | e << 23)) + ((e & f) ^ (~e & g)) + 0xca273eceea26619c + W[64];
		T = ((a >> 28 | a << 36) ^ (a >> 34 | a << 30) ^ (a >> 39 | a << 25)) + ((a & b) ^ (a & c) ^ (b & c));
		d = d + t;
		h = t + T;
		t = g + ((d >> 14 | d << 50) ^ (d >> 18 | d << 46) ^ (d >> 41 | d << 23)) + ((d & e) ^ (~d & f)) + 0xd186b8c721c0c207 + W[65];
		T = ((h >> 28 | h << 36) ^ (h >> 34 | h << 30) ^ (h >> 39 | h << 25)) + ((h & a) ^ (h & b) ^ (a & b));
		c = c + t;
		g = t + T;
		t = f + ((c >> 14 | c << 50) ^ (c >> 18 | c << 46) ^ (c >> 41 | c << 23)) + ((c & d) ^ (~c & e)) + 0xeada7dd6cde0eb1e + W[66];
		T = ((g >> 28 | g << 36) ^ (g >> 34 | g << 30) ^ (g >> 39 | g << 25)) + ((g & h) ^ (g & a) ^ (h & a));
		b = b + t;
		f = t + T;
		t = e + ((b >> 14 | b << 50) ^ (b >> 18 | b << 46) ^ (b >> 41 | b << 23)) + ((b & c) ^ (~b & d)) + 0xf57d4f7fee6ed178 + W[67];
		T = ((f >> 28 | f << 36) ^ (f >> 34 | f << 30) ^ (f >> 39 | f << 25)) + ((f & g) ^ (f & h) ^ (g & h));
		a = a + t;
		e = t + T;
		t = d + ((a >> 14 | a << 50) ^ (a >> 18 | a << 46) ^ (a >> 41 | a << 23)) + ((a & b) ^ (~a & c)) + 0x06f067aa72176fba + W[68];
		T = ((e >> 28 | e << 36) ^ (e >> 34 | e << 30) ^ (e >> 39 | e << 25)) + ((e & f) ^ (e & g) ^ (f & g));
		h = h + t;
		d = t + T;
		t = c + ((h >> 14 | h << 50) ^ (h >> 18 | h << 46) ^ (h >> 41 | h << 23)) + ((h & a) ^ (~h & b)) + 0x0a637dc5a2c898a6 + W[69];
		T = ((d >> 28 | d << 36) ^ (d >> 34 | d << 30) ^ (d >> 39 | d << 25)) + ((d & e) ^ (d & f) ^ (e & f));
		g = g + t;
		c = t + T;
		t = b + ((g >> 14 | g << 50) ^ (g >> 18 | g << 46) ^ (g >> 41 | g << 23)) + ((g & h) ^ (~g & a)) + 0x113f9804bef90dae + W[70];
		T = ((c >> 28 | c << 36) ^ (c >> 34 | c << 30) ^ (c >> 39 | c << 25)) + ((c & d) ^ (c & e) ^ (d & e));
		f = f + t;
		b = t + T;
		t = a + ((f >> 14 | f << 50) ^ (f >> 18 | f << 46) ^ (f >> 41 | f << 23)) + ((f & g) ^ (~f & h)) + 0x1b710b35131c471b + W[71];
		T = ((b >> 28 | b << 36) ^ (b >> 34 | b << 30) ^ (b >> 39 | b << 25)) + ((b & c) ^ (b & d) ^ (c & d));
		e = e + t;
		a = t + T;
		t = h + ((e >> 14 | e << 50) ^ (e >> 18 | e << 46) ^ (e >> 41 | e << 23)) + ((e & f) ^ (~e & g)) + 0x28db77f523047d84 + W[72];
		T = ((a >> 28 | a << 36) ^ (a >> 34 | a << 30) ^ (a >> 39 | a << 25)) + ((a & b) ^ (a & c) ^ (b & c));
		d = d + t;
		h = t + T;
		t = g + ((d >> 14 | d << 50) ^ (d >> 18 | d << 46) ^ (d >> 41 | d << 23)) + ((d & e) ^ (~d & f)) + 0x32caab7b40c72493 + W[73];
		T = ((h >> 28 | h << 36) ^ (h >> 34 | h << 30) ^ (h >> 39 | h << 25)) + ((h & a) ^ (h & b) ^ (a & b));
		c = c + t;
		g = t + T;
		t = f + ((c >> 14 | c << 50) ^ (c >> 18 | c << 46) ^ (c >> 41 | c << 23)) + ((c & d) ^ (~c & e)) + 0x3c9ebe0a15c9bebc + W[74];
		T = ((g >> 28 | g << 36) ^ (g >> 34 | g << 30) ^ (g >> 39 | g << 25)) + ((g & h) ^ (g & a) ^ (h & a));
		b = b + t;
		f = t + T;
		t = e + ((b >> 14 | b << 50) ^ (b >> 18 | b << 46) ^ (b >> 41 | b << 23)) + ((b & c) ^ (~b & d)) + 0x431d67c49c100d4c + W[75];
		T = ((f >> 28 | f << 36) ^ (f >> 34 | f << 30) ^ (f >> 39 | f << 25)) + ((f & g) ^ (f & h) ^ (g & h));
		a = a + t;
		e = t + T;
		t = d + ((a >> 14 | a << 50) ^ (a >> 18 | a << 46) ^ (a >> 41 | a << 23)) + ((a & b) ^ (~a & c)) + 0x4cc5d4becb3e42b6 + W[76];
		T = ((e >> 28 | e << 36) ^ (e >> 34 | e << 30) ^ (e >> 39 | e << 25)) + ((e & f) ^ (e & g) ^ (f & g));
		h = h + t;
		d = t + T;
		t = c + ((h >> 14 | h << 50) ^ (h >> 18 | h << 46) ^ (h >> 41 | h << 23)) + ((h & a) ^ (~h & b)) + 0x597f299cfc657e2a + W[77];
		T = ((d >> 28 | d << 36) ^ (d >> 34 | d << 30) ^ (d >> 39 | d << 25)) + ((d & e) ^ (d & f) ^ (e & f));
		g = g + t;
		c = t + T;
		t = b + ((g >> 14 | g << 50) ^ (g >> 18 | g << 46) ^ (g >> 41 | g << 23)) + ((g & h) ^ (~g & a)) + 0x5fcb6fab3ad6faec + W[78];
		T = ((c >> 28 | c << 36) ^ (c >> 34 | c << 30) ^ (c >> 39 | c << 25)) + ((c & d) ^ (c & e) ^ (d & e));
		f = f + t;
		b = t + T;
		// This is the last of the 80 rounds, using constant index 79 and W[79]. After it, a holds
		// the newest top word, as the cycle requires.
		t = a + ((f >> 14 | f << 50) ^ (f >> 18 | f << 46) ^ (f >> 41 | f << 23)) + ((f & g) ^ (~f & h)) + 0x6c44198c4a475817 + W[79];
		T = ((b >> 28 | b << 36) ^ (b >> 34 | b << 30) ^ (b >> 39 | b << 25)) + ((b & c) ^ (b & d) ^ (c & d));
		e = e + t;
		a = t + T;
		
		// The feed-forward step adds the round results into the chaining words, wrapping modulo
		// 2^64. The rounds alone, without this addition, would not give the SHA-512 result.
		CurrentHash[0] = CurrentHash[0] + a;
		CurrentHash[1] = CurrentHash[1] + b;
		CurrentHash[2] = CurrentHash[2] + c;
		CurrentHash[3] = CurrentHash[3] + d;
		CurrentHash[4] = CurrentHash[4] + e;
		CurrentHash[5] = CurrentHash[5] + f;
		CurrentHash[6] = CurrentHash[6] + g;
		CurrentHash[7] = CurrentHash[7] + h;

	    // The schedule is zeroed so no expanded block words stay in the array. The buffer is
	    // cleared so its bytes past Index are zero again for later Updates and for Final's
	    // padding.
	    Array.Clear(W, 0, W.Length);
		Array.Clear(HashBuffer, 0, HashBuffer.Length);
	}

	//-----------------------------------------------------------------------------
	// Called to update the SHA Hash
	public void Update(byte[] Buff) 
	{ 
		// The length is counted in bits, so each byte adds 8. Example: a 3-byte call adds 24. A
		// null Buff fails here on Buff.Length before any state changes. An empty array adds
		// nothing and skips the loop below.
		LenLo += (long)Buff.Length * 8; 
		
		// If LenLo after the addition is smaller than the amount just added, this is taken as a
		// carry out of LenLo, and LenHi goes up by one.
		if(LenLo < ((long)Buff.Length * 8)) 
			LenHi++;

		// Length is the number of input bytes still to place, BlockSize is 128, and j is the read
		// offset into Buff.
		long	Length = Buff.Length;
		long	BlockSize = HashBuffer.Length;
		long	j = 0;

		while(Length > 0) 
		{
			// This branch runs when the rest of the input fills or overflows the current block.
			// Example: with Index 100 and 50 input bytes, 28 bytes complete the block, Compress
			// runs, and then the else branch copies the other 22 bytes, leaving Index at 22.
			if((BlockSize - Index) <= Length) 
			{
				// Only the free tail of the block, 128 - Index bytes, is copied. Index is still
				// the old value here, because Compress resets it only after the copy.
				Buffer.BlockCopy(Buff, (int)j, HashBuffer, (int)Index, (int)(BlockSize - Index));
				Length -= (BlockSize - Index);
				j  += (BlockSize - Index);
				// A block that is exactly full is compressed at once, even when no input follows.
				// That keeps Index below 128 between calls.
				Compress();
			} 
			else 
			{
				// The remaining input fits without filling the block, so it is appended at Index
				// and kept for a later Update or for Final.
				Buffer.BlockCopy(Buff, (int)j, HashBuffer, (int)Index, (int)Length);
				// Index moves past the appended bytes. Because of the branch test, Length here is
				// less than 128 - Index, so the new Index stays at most 127.
				Index += (uint)Length;
				Length = 0;
			}
		}
	}

	//-----------------------------------------------------------------------------
	// Called to return the name of the Hash's Algorithm.
	public string GetAlgorithm() { return("SHA512"); }

	//-----------------------------------------------------------------------------
	// Called to return the size of the Hash.
	public uint GetHashSize() { return(512); }
}
}
