/*
 * Wraps the native sglw32.dll lock library through P/Invoke and adds managed helpers around it.
 * SglAuthent runs a two-way challenge-response with the library: the first eight words of the
 * caller's code go to SglAuthentA, and the last four are the key for SglTeaEncipher. That cipher
 * both checks the library's answer and answers the library's own challenge through SglAuthentB.
 * SglTeaDecipher undoes SglTeaEncipher under the same key, and DateToUInt and UIntToDate map dates
 * to and from whole-day second counts since 1 January 1970.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

internal static class SGLock
{
	// DECLARE FUNCTIONS

	[DllImport("sglw32.dll", EntryPoint = "SglAuthentA")]
	internal static extern UInt32 SglAuthentA(
		[MarshalAs(UnmanagedType.LPArray, SizeConst = 2),
		Out]
		UInt32[] AuhtentCode,

		[MarshalAs(UnmanagedType.LPArray, SizeConst = 2),
		In,
		Out]
		UInt32[] AppRandNum,

		[MarshalAs(UnmanagedType.LPArray, SizeConst = 2),
		In]
		UInt32[] LibRandNum);

	/// <summary>
	/// SglAuthent calls this second, passing the library's challenge from SglAuthentA after
	/// enciphering it with the last four words of the authentication code.
	/// </summary>
	[DllImport("sglw32.dll", EntryPoint = "SglAuthentB")]
	internal static extern UInt32 SglAuthentB(
		[MarshalAs(UnmanagedType.LPArray, SizeConst = 2),
		Out]
		UInt32[] LibRandNum);

	[DllImport("sglw32.dll", EntryPoint = "SglSearchLock")] internal static extern UInt32 SglSearchLock([Out] UInt32 ProductId);
	[DllImport("sglw32.dll", EntryPoint = "SglReadSerialNumber")] internal static extern UInt32 SglReadSerialNumber([Out] UInt32 ProductId, [MarshalAs(UnmanagedType.LPArray, SizeConst = 2), In] UInt32[] SerialNumber);
	[DllImport("sglw32.dll", EntryPoint = "SglReadProductId")] internal static extern UInt32 SglReadProductId([MarshalAs(UnmanagedType.LPArray, SizeConst = 2), In] UInt32[] ProductIdPtr);
	[DllImport("sglw32.dll", EntryPoint = "SglWriteProductId")] internal static extern UInt32 SglWriteProductId([Out] UInt32 OldProductId, [Out] UInt32 NewProductId);
	[DllImport("sglw32.dll", EntryPoint = "SglReadConfig")] internal static extern UInt32 SglReadConfig([Out] UInt32 ProductId, [Out] UInt32 Category, [MarshalAs(UnmanagedType.LPArray, SizeConst = 2), In] UInt32[] Data);
	[DllImport("sglw32.dll", EntryPoint = "SglReadData")] internal static extern UInt32 SglReadData([Out] UInt32 ProductId, [Out] UInt32 Address, [Out] UInt32 Count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 2880), In] UInt32[] Data);
	[DllImport("sglw32.dll", EntryPoint = "SglWriteData")] internal static extern UInt32 SglWriteData([Out] UInt32 ProductId, [Out] UInt32 Address, [Out] UInt32 Count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 2880), In] UInt32[] Data);
	[DllImport("sglw32.dll", EntryPoint = "SglReadCounter")] internal static extern UInt32 SglReadCounter([Out] UInt32 ProductId, [Out] UInt32 CntNum, [MarshalAs(UnmanagedType.LPArray, SizeConst = 2), In] UInt32[] Data);
	[DllImport("sglw32.dll", EntryPoint = "SglWriteCounter")] internal static extern UInt32 SglWriteCounter([Out] UInt32 ProductId, [Out] UInt32 CntNum, [Out] UInt32 Data);
	[DllImport("sglw32.dll", EntryPoint = "SglCryptLock")] internal static extern UInt32 SglCryptLock([Out] UInt32 ProductId, [Out] UInt32 KeyNum, [Out] UInt32 CryptMode, [Out] UInt32 BlockCnt, [MarshalAs(UnmanagedType.LPArray, SizeConst = 2880), In] UInt32[] Data);
	[DllImport("sglw32.dll", EntryPoint = "SglWriteKey")] internal static extern UInt32 SglWriteKey([Out] UInt32 ProductId, [Out] UInt32 KeyNum, [MarshalAs(UnmanagedType.LPArray, SizeConst = 2880), In] UInt32[] Key);

	/// <summary>
	/// Status codes returned by the native functions; SglAuthent compares results with SGL_SUCCESS
	/// and reports any other result as SGL_AUTHENTICATION_FAILED.
	/// </summary>
	internal const int SGL_SUCCESS = 0;
	internal const int SGL_DGL_NOT_FOUND = 1;
	internal const int SGL_LPT_BUSY = 2;
	internal const int SGL_LPT_OPEN_ERROR = 3;
	internal const int SGL_NO_LPT_PORT_FOUND = 4;
	internal const int SGL_AUTHENTICATION_REQUIRED = 5;
	internal const int SGL_AUTHENTICATION_FAILED = 6;
	internal const int SGL_FUNCTION_NOT_SUPPORTED = 7;
	internal const int SGL_PARAMETER_INVALID = 8;
	internal const int SGL_SIGNATURE_INVALID = 9;
	internal const int SGL_USB_BUSY = 10;

	internal const int SGL_READ_CONFIG_LOCK_INFO = 0;
	internal const int SGL_CONFIG_LOCK_SERIES_2 = 1;
	internal const int SGL_CONFIG_LOCK_SERIES_3 = 2;
	internal const int SGL_CONFIG_LOCK_SERIES_4 = 3;
	internal const int SGL_CONFIG_INTERFACE_USB = 0;
	internal const int SGL_CONFIG_INTERFACE_LPT = 1;

	// SGL 2000 FUNCTIONS SECTION

	// Executes a challenge-response protocol.
	// AuthentCode contains the 8-word authentication code followed by a 128-bit key.
	internal static UInt32 SglAuthent(
		[MarshalAs(UnmanagedType.LPArray, SizeConst = 12),
		Out]
		UInt32[] AuthentCode)
	{
		RandomNumberGenerator rnd = RandomNumberGenerator.Create();
		byte[] randBytes = new byte[8];
		UInt32[] Auth1Data = new UInt32[2];
		UInt32[] Auth2Data = new UInt32[2];
		UInt32[] AuthLibData = new UInt32[2];
		UInt32[] Key1 = new UInt32[8];
		UInt32[] Key2 = new UInt32[4];
		UInt32 ret;
		UInt32 i;

		// Words 0 to 7 are sent to the library and words 8 to 11 form the TEA key kept on this
		// side, so AuthentCode needs at least 12 elements or the indexing throws.
		for (i = 0; i < 8; i++) Key1[i] = AuthentCode[i];
		for (i = 0; i < 4; i++) Key2[i] = AuthentCode[i + 8];

		// Eight random bytes make one 64-bit challenge split into two words; Auth2Data carries a
		// copy into SglAuthentA so the native call can write its answer there while Auth1Data
		// keeps the original.
		rnd.GetBytes(randBytes);
		Auth1Data[0] = BitConverter.ToUInt32(randBytes, 0);
		Auth1Data[1] = BitConverter.ToUInt32(randBytes, 4);

		Auth2Data[0] = Auth1Data[0];
		Auth2Data[1] = Auth1Data[1];

		ret = SglAuthentA(Key1, Auth2Data, AuthLibData);

		if (ret != SGL_SUCCESS) return SGL_AUTHENTICATION_FAILED;

		// The library passes only if its answer equals the challenge enciphered locally with Key2;
		// a difference in either word fails the whole authentication.
		SglTeaEncipher(Auth1Data, Auth1Data, Key2);

		if (Auth1Data[0] != Auth2Data[0] || Auth1Data[1] != Auth2Data[1]) return SGL_AUTHENTICATION_FAILED;

		// The library's own challenge from SglAuthentA is answered by enciphering it in place with
		// the same key before handing it to SglAuthentB.
		SglTeaEncipher(AuthLibData, AuthLibData, Key2);

		ret = SglAuthentB(AuthLibData);

		if (ret != SGL_SUCCESS) return SGL_AUTHENTICATION_FAILED;

		return SGL_SUCCESS;
	}

	// Encrypts two 32-bit words.
	internal static void SglTeaEncipher(
		[MarshalAs(UnmanagedType.LPArray, SizeConst = 2),
		In]
		UInt32[] InData,

		[MarshalAs(UnmanagedType.LPArray, SizeConst = 2),
		Out]
		UInt32[] OutData,

		[MarshalAs(UnmanagedType.LPArray, SizeConst = 4),
		In]
		UInt32[] Key)
	{
		// Runs 32 rounds on one 64-bit block; every addition and shift wraps modulo 2^32 because
		// uint arithmetic is unchecked by default.
		UInt32 y = InData[0], z = InData[1];
		UInt32 n = 32, sum = 0, delta = 0x9e3779b9;
		UInt32 a = Key[0], b = Key[1], c = Key[2], d = Key[3];

		while (n-- > 0)
		{
			sum += delta;
			// In C# + binds tighter than ^, so each update XORs three sums, (z<<4)+a, z+sum and
			// (z>>5)+b; regrouping these terms would change the cipher.
			y += (z << 4) + a ^ z + sum ^ (z >> 5) + b;
			z += (y << 4) + c ^ y + sum ^ (y >> 5) + d;
		}

		// Both input words are read into locals before either output word is written, so passing
		// the same array as InData and OutData, as SglAuthent does, works.
		OutData[0] = y;
		OutData[1] = z;
	}

	// Decrypts two 32-bit words.
	internal static void SglTeaDecipher(
		[MarshalAs(UnmanagedType.LPArray, SizeConst = 2),
		In]
		UInt32[] InData,

		[MarshalAs(UnmanagedType.LPArray, SizeConst = 2),
		Out]
		UInt32[] OutData,

		[MarshalAs(UnmanagedType.LPArray, SizeConst = 4),
		In]
		UInt32[] Key)
	{
		UInt32 y = InData[0], z = InData[1];
		// sum starts at the value 32 additions of delta reach in SglTeaEncipher, and the rounds
		// run backwards with subtraction, so this inverts SglTeaEncipher for the same key.
		UInt32 n = 32, sum = 0xc6ef3720, delta = 0x9e3779b9;
		UInt32 a = Key[0], b = Key[1], c = Key[2], d = Key[3];

		while (n-- > 0)
		{
			// z is restored before y because SglTeaEncipher updates y first in each round.
			z -= (y << 4) + c ^ y + sum ^ (y >> 5) + d;
			y -= (z << 4) + a ^ z + sum ^ (z >> 5) + b;
			sum -= delta;
		}

		OutData[0] = y;
		OutData[1] = z;
	}

	internal static UInt32 DateToUInt(DateTime date)
	{// Converts .NET DateTime structure to a 32-bit integer value.
		TimeSpan f = date.Subtract(new DateTime(1970, 1, 1));
		f = new TimeSpan(f.Ticks);
		// The cast applies to TotalDays before the multiplication, so the time of day is dropped:
		// 2 January 1970 18:00 gives 1.75 days, cast to 1, returned as 86400.
		return ((UInt32)f.TotalDays * 24 * 60 * 60);
	}

	internal static DateTime UIntToDate(UInt32 dateValue)
	{// Converts a 32-bit integer value to .NET DateTime structure.
		// Dividing by 86400 and truncating to int keeps whole days only: 129600 gives 1.5, then 1,
		// so 2 January 1970; values from DateToUInt come back as midnight of their date.
		return (new DateTime(1970, 1, 1).AddDays((int)((float)dateValue / 86400)));
	}
}
