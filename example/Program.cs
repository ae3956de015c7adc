using System;
using System.IO;
using SHA512_Crypto;

//-----------------------------------------------------------------------------
// Prints "SHA512 (<path>) = <digest>" for each file given, or for standard input ("-") with none.
SHA512 Sha = new SHA512();
byte[] Chunk = new byte[65536];
byte[] Digest = new byte[Sha.GetHashSize() / 8];
int Read;

foreach(string FileName in args.Length > 0 ? args : new string[] { "-" })
{
	// Init starts each file afresh on the same object and buffers.
	Sha.Init();
	using(Stream Input = args.Length == 0 ? Console.OpenStandardInput() : File.OpenRead(FileName))
	{
		// A short read is passed as an array of exactly the bytes read.
		while((Read = Input.Read(Chunk, 0, Chunk.Length)) > 0)
			Sha.Update(Read == Chunk.Length ? Chunk : Chunk[..Read]);
	}
	Sha.Final(Digest);

	Console.WriteLine(Sha.GetAlgorithm() + " (" + FileName + ") = " + Convert.ToHexStringLower(Digest));
}
