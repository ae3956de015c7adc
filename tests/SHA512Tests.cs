using System;
using System.Text;
using SHA512_Crypto;
using Xunit;

public class SHA512Tests
{
	// The FIPS 180-2 digest of "abc".
	private const string AbcDigest = "ddaf35a193617abacc417349ae20413112e6fa4e89a97ea20a9eeee64b55d39a2192992a274fc1a836ba3c23a3feebbd454d4423643ce80e2a9ac94fa54ca49f";

	//-----------------------------------------------------------------------------
	// Hashes each part in its own Update call and returns the digest in lowercase hex.
	private static string Hash(SHA512 Sha, params byte[][] Parts)
	{
		byte[] Digest = new byte[Sha.GetHashSize() / 8];

		Sha.Init();
		foreach(byte[] Part in Parts)
			Sha.Update(Part);
		Sha.Final(Digest);
		return Convert.ToHexStringLower(Digest);
	}

	//-----------------------------------------------------------------------------
	// The FIPS 180-2 examples, each given in one Update.
	[Theory]
	[InlineData("abc", AbcDigest)]
	[InlineData("", "cf83e1357eefb8bdf1542850d66d8007d620e4050b5715dc83f4a921d36ce9ce47d0d13c5d85f2b0ff8318d2877eec2f63b931bd47417a81a538327af927da3e")]
	[InlineData("abcdefghbcdefghicdefghijdefghijkefghijklfghijklmghijklmnhijklmnoijklmnopjklmnopqklmnopqrlmnopqrsmnopqrstnopqrstu", "8e959b75dae313da8cf4f72814fc143f8f7779c6eb9f7fa17299aeadb6889018501d289e4900f7e4331b99dec4b5433ac7d329eeb6dd26545e96e55b874be909")]
	public void OneShotGivesTheStandardDigests(string Message, string Expected)
	{
		Assert.Equal(Expected, Hash(new SHA512(), Encoding.ASCII.GetBytes(Message)));
	}

	//-----------------------------------------------------------------------------
	// Lengths at the block edges reach the padding spill in Final and the exact-fill path in Update.
	[Fact]
	public void StreamingAtBlockEdgesMatchesThePlatform()
	{
		foreach(int Length in new int[] { 111, 112, 127, 128, 129, 239, 240 })
		{
			byte[] Message = new byte[Length];
			new Random(Length).NextBytes(Message);
			string Expected = Convert.ToHexStringLower(System.Security.Cryptography.SHA512.HashData(Message));

			foreach(int Split in new int[] { 1, Length / 2, Length - 1 })
				Assert.Equal(Expected, Hash(new SHA512(), Message[..Split], Message[Split..]));
		}
	}

	//-----------------------------------------------------------------------------
	// A message of 2^32 bits or more needs the upper bytes of the length, and a bit count in long.
	[Fact]
	public void MessageOf512MiBAndMoreMatchesThePlatform()
	{
		byte[] Large = new byte[1 << 29];
		byte[] Tail = new byte[] { 1, 2, 3 };
		new Random(29).NextBytes(Large);
		System.Security.Cryptography.IncrementalHash Platform = System.Security.Cryptography.IncrementalHash.CreateHash(System.Security.Cryptography.HashAlgorithmName.SHA512);
		Platform.AppendData(Large);
		Platform.AppendData(Tail);

		Assert.Equal(Convert.ToHexStringLower(Platform.GetHashAndReset()), Hash(new SHA512(), Large, Tail));
	}

	//-----------------------------------------------------------------------------
	// Init after Final starts a fresh hash on the same object.
	[Fact]
	public void InitAfterFinalHashesASecondMessage()
	{
		SHA512 Sha = new SHA512();

		Hash(Sha, Encoding.ASCII.GetBytes("first message"));
		Assert.Equal(AbcDigest, Hash(Sha, Encoding.ASCII.GetBytes("abc")));
	}

	//-----------------------------------------------------------------------------
	[Fact]
	public void SwapDWordReversesTheByteOrder()
	{
		Assert.Equal(0x0807060504030201UL, new SHA512().SwapDWord(0x0102030405060708));
	}
}
