/*
 * Maps integer ids to strings held in an embedded resource stream, under a lock on a shared cache.
 * On a cache miss the first call opens the resource, reads its header and derives a per-process
 * key. Each id is then mapped to a stream position whose entry is key-transformed, passed to
 * Decryptor.yh, optionally decompressed and turned into text. An entry may redirect to another id.
 * Results are interned and cached unless their flags say otherwise, and once the cache holds a set
 * count the reader and key material are dropped. The static constructor inspects the caller's
 * stack frame and feeds the result into seed and callerFlags.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

internal static partial class StringDecoder
{
	/// <summary>
	/// Open-addressing hash table from int keys to strings with linear probing; the length is
	/// always a power of two, so key &amp; (length - 1) is the start slot.
	/// </summary>
	internal sealed class StringCache
	{
		internal struct CacheEntry
		{
			public int Key;

			public string Value;
		}

		private CacheEntry[] entries;

		private int count;

		public StringCache()
		{
			entries = new CacheEntry[16];
		}

		/// <summary>
		/// Rounds up to the smallest power of two of at least 16 that holds twice the capacity: 20
		/// becomes 40, then 16, 32, 64. If shifting overflows to a negative value, 16 is used.
		/// </summary>
		public StringCache(int capacity)
		{
			int num = 16;
			capacity <<= 1;
			while (num < capacity && num > 0)
			{
				num <<= 1;
			}
			if (num < 0)
			{
				num = 16;
			}
			entries = new CacheEntry[num];
		}

		public int Count()
		{
			return count;
		}

		/// <summary>
		/// Doubles the table and reinserts every entry; if doubling overflows to a non-positive
		/// size, the table is left unchanged.
		/// </summary>
		private void Grow()
		{
			CacheEntry[] array = entries;
			int num = array.Length;
			int num2 = num * 2;
			if (num2 > 0)
			{
				CacheEntry[] array2 = new CacheEntry[num2];
				int num3 = 0;
				for (int i = 0; i < num; i++)
				{
					string value = array[i].Value;
					if (value != null)
					{
						int key = array[i].Key;
						int num4 = key & (num2 - 1);
						while (true)
						{
							if (array2[num4].Value == null)
							{
								array2[num4].Value = value;
								array2[num4].Key = key;
								num3++;
								break;
							}
							num4++;
							if (num4 >= num2)
							{
								num4 = 0;
							}
						}
					}
				}
				entries = array2;
				count = num3;
			}
		}

		public string FindValue(int key)
		{
			CacheEntry[] array = entries;
			int num = array.Length;
			// Probing stops at the matching key or at an empty slot, so a miss returns null.
			int num2 = key & (num - 1);
			string result = null;
			while (true)
			{
				if (array[num2].Key == key)
				{
					result = array[num2].Value;
					break;
				}
				if (array[num2].Value == null)
				{
					break;
				}
				num2++;
				if (num2 >= num)
				{
					num2 = 0;
				}
			}
			return result;
		}

		public void AddValue(int key, string value)
		{
			CacheEntry[] array = entries;
			int num = array.Length;
			int num2 = num >> 1;
			int num3 = key & (num - 1);
			while (true)
			{
				int entryKey = array[num3].Key;
				bool flag = array[num3].Value == null;
				if (entryKey == key || flag)
				{
					array[num3].Value = value;
					if (flag)
					{
						array[num3].Key = key;
						count++;
						// Grows once more than half the slots are used, which keeps empty slots
						// available so probing in FindValue always ends. With 16 slots, the 9th
						// new key triggers the growth.
						if (count > num2)
						{
							Grow();
						}
					}
					break;
				}
				num3++;
				if (num3 >= num)
				{
					num3 = 0;
				}
			}
		}
	}

	private sealed class ResourceReader
	{
		private Stream stream;

		private byte[] buffer;

		public ResourceReader(Stream stream)
		{
			this.stream = stream;
			buffer = new byte[4];
		}

		public Stream GetStream()
		{
			return stream;
		}

		public short ReadInt16()
		{
			FillBuffer(2);
			// Both reads are little-endian: the first byte is least significant.
			return (short)(buffer[0] | (buffer[1] << 8));
		}

		public int ReadInt32()
		{
			FillBuffer(4);
			return buffer[0] | (buffer[1] << 8) | (buffer[2] << 16) | (buffer[3] << 24);
		}

		private void ThrowEndOfStream()
		{
			throw new EndOfStreamException();
		}

		/// <summary>
		/// Loops until exactly count bytes are read and throws EndOfStreamException if the stream
		/// ends first; one byte uses ReadByte instead.
		/// </summary>
		private void FillBuffer(int count)
		{
			int num = 0;
			int num2 = 0;
			if (count != 1)
			{
				while (true)
				{
					num2 = stream.Read(buffer, num, count - num);
					if (num2 == 0)
					{
						ThrowEndOfStream();
					}
					num += num2;
					if (num >= count)
					{
						break;
					}
				}
			}
			else
			{
				num2 = stream.ReadByte();
				if (num2 == -1)
				{
					ThrowEndOfStream();
				}
				buffer[0] = (byte)num2;
			}
		}

		public void Close()
		{
			Stream oldStream = stream;
			stream = null;
			if (oldStream != null)
			{
				oldStream.Close();
			}
			buffer = null;
		}

		/// <summary>
		/// Unlike FillBuffer, a short stream is not an error: the array is trimmed to the bytes
		/// actually read.
		/// </summary>
		public byte[] ReadBytes(int count)
		{
			if (count < 0)
			{
				throw new ArgumentOutOfRangeException();
			}
			byte[] array = new byte[count];
			int num = 0;
			do
			{
				int num2 = stream.Read(array, num, count);
				if (num2 == 0)
				{
					break;
				}
				num += num2;
				count -= num2;
			}
			while (count > 0);
			if (num != array.Length)
			{
				byte[] array2 = new byte[num];
				Buffer.BlockCopy(array, 0, array2, 0, num);
				array = array2;
			}
			return array;
		}
	}

	/// <summary>
	/// Set by the static constructor from the caller check and tested when decodeKey is derived.
	/// </summary>
	private static CallerFlags callerFlags;

	/// <summary>
	/// Accumulated by the static constructor, then consumed and reset to zero on the first reader
	/// setup.
	/// </summary>
	private static int seed;

	private static byte[] publicKeyToken;

	private static int decodeKey;

	private static int state;

	private static byte[] sharedKey;

	private static ResourceReader reader;

	private static short keyLength;

	private static StringCache cache;

	[MethodImpl(MethodImplOptions.NoInlining)]
	static StringDecoder()
	{
		int num = 534083575;
		int num2 = -50754000 + num;
		cache = new StringCache(1017413601 - num - num2);
		int skipFrames = 1;
		// Skips this constructor's own frame, so frame 0 is whatever triggered the type's
		// initialisation.
		StackTrace stackTrace = new StackTrace(skipFrames, fNeedFileInfo: false);
		skipFrames--;
		StackFrame frame = stackTrace.GetFrame(skipFrames);
		int num3 = -~-~-~~-~-~(825785584 + num + num2) ^ -~~-~-(-~-~~(-295709748 ^ num ^ num2));
		MethodBase methodBase = frame?.GetMethod();
		if (frame != null)
		{
			num3 ^= ~-(-~~-~-~(num + -364933587 - num2));
		}
		Type type = methodBase?.DeclaringType;
		if (type == typeof(RuntimeMethodHandle))
		{
			num3 ^= (-52065545 ^ num) + num2 + skipFrames;
			callerFlags |= CallerFlags.GetCallingAssembly;
		}
		else if (type == null)
		{
			callerFlags = CallerFlags.GetExecutingAssembly | callerFlags;
			num3 ^= -~-~~-(-~~-~(1017376104 - num - num2));
		}
		else if (type.Assembly != typeof(StringDecoder).Assembly)
		{
			num3 ^= num + -293210933 + num2;
			callerFlags |= CallerFlags.ExternalAssembly;
		}
		else
		{
			num3 ^= -~-~~-(-~~(num ^ -52046899 ^ num2)) - skipFrames;
			callerFlags |= CallerFlags.HostRuntime;
		}
		seed += num3;
	}

	/// <summary>
	/// Expands src from srcPtr into dest until dest is full. A control byte is read before every
	/// eight tokens and its bits are used from lowest to highest. A set bit starts a two-byte
	/// back-reference: the top six bits of the first byte plus 3 give the length (3 to 66), and the
	/// low two bits with the second byte give a 10-bit offset. A clear bit copies one literal byte.
	/// </summary>
	private static void Decompress(byte[] src, int srcPtr, byte[] dest)
	{
		int num = 0;
		int num2 = 0;
		int num3 = 128;
		int num4 = dest.Length;
		while (num < num4)
		{
			num3 <<= 1;
			if (num3 == 256)
			{
				num3 = 1;
				num2 = src[srcPtr++];
			}
			int num6;
			if ((num2 & num3) != 0)
			{
				int num5 = (src[srcPtr] >> 2) + 3;
				num6 = (((src[srcPtr] << 8) | src[srcPtr + 1]) & 0x3FF);
				srcPtr += 2;
				int num7 = num - num6;
				if (num7 < 0)
				{
					break;
				}
				// Copies byte by byte, so an overlapping reference repeats data: after "ab", bytes
				// 0x04 0x02 (length 4, offset 2) produce "ababab".
				while ((num5 = num5 - 1) >= 0 && num < num4)
				{
					dest[num++] = dest[num7++];
				}
			}
			else
			{
				dest[num++] = src[srcPtr++];
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static string DecodeString(int cpno)
	{
		int num = 112234737;
		int num2 = num + 1211572219;
		object obj;
		try
		{
		}
		finally
		{
			// Taking the lock inside a finally block means no thread abort can arrive between
			// acquiring it and entering the try whose finally releases it.
			Monitor.Enter(obj = cache);
		}
		try
		{
			string text;
			int num5;
			int num7;
			byte[] array;
			int num9;
			while (true)
			{
				text = cache.FindValue(cpno);
				if (text != null)
				{
					return text;
				}
				// The resource stream, its header and decodeKey are set up only on the first miss,
				// or again after the reader has been closed.
				if (reader == null)
				{
					Assembly executingAssembly = Assembly.GetExecutingAssembly();
					state |= 1437652063 - num - num2;
					Assembly assembly = executingAssembly;
					StringBuilder stringBuilder = new StringBuilder();
					int num3 = -899031513 + num + num2;
					stringBuilder.Append((char)(num3 >> 16)).Append((char)num3);
					num3 = 1972642271 - num ^ num2;
					stringBuilder.Append((char)(num3 >> 16)).Append((char)num3);
					num3 = (num ^ 1750679581) - num2;
					stringBuilder.Append((char)num3).Append((char)(num3 >> 16));
					num3 = -899162583 + num + num2;
					stringBuilder.Append((char)num3).Append((char)(num3 >> 16));
					num3 = num ^ 1750990870 ^ num2;
					stringBuilder.Append((char)num3).Append((char)(num3 >> 16));
					Stream manifestResourceStream = assembly.GetManifestResourceStream(stringBuilder.ToString());
					int skipFrames = 1;
					StackTrace stackTrace = new StackTrace(skipFrames, fNeedFileInfo: false);
					state ^= -1211565749 - num + num2 | skipFrames;
					skipFrames--;
					StackFrame frame = stackTrace.GetFrame(skipFrames);
					MethodBase methodBase = frame?.GetMethod();
					state ^= skipFrames + (num + 1211572347 - num2);
					Type type = methodBase?.DeclaringType;
					if (frame == null)
					{
						state ^= 1435859280 - num ^ num2;
					}
					bool flag = type == typeof(RuntimeMethodHandle);
					state ^= num + -1436041533 + num2;
					if (!flag)
					{
						flag = type == null;
						if (flag)
						{
							state ^= 1436260976 - num - num2;
						}
					}
					if (flag == (stackTrace != null))
					{
						state = 32 ^ state;
					}
					state ^= (num ^ -1213663093) + num2 | (skipFrames + 1);
					reader = new ResourceReader(manifestResourceStream);
					// A non-zero first header value is the length of a shared key used for all
					// entries; otherwise a second value chooses per-entry key lengths.
					short num4 = (short)(reader.ReadInt16() ^ (short)(-~~-~-~-~(-1211591723 - num ^ num2)));
					if (num4 != 0)
					{
						sharedKey = reader.ReadBytes(num4);
					}
					else
					{
						keyLength = (short)(reader.ReadInt16() ^ (short)(-~~-~-~-~(-1436008929 + num + num2)));
					}
					Assembly assembly2 = assembly;
					AssemblyName assemblyName;
					try
					{
						assemblyName = assembly2.GetName();
					}
					catch
					{
						assemblyName = new AssemblyName(assembly2.FullName);
					}
					publicKeyToken = assemblyName.GetPublicKeyToken();
					// An empty token is treated like no token, which turns off the token XOR step
					// below.
					if (publicKeyToken != null && publicKeyToken.Length == 0)
					{
						publicKeyToken = null;
					}
					num5 = seed;
					seed = 0;
					num5 ^= (-1688872102 ^ num) - num2;
					long num6 = TickSource.yj();
					num5 ^= (int)(uint)num6;
					num5 ^= num + -1292171043 + num2;
					num5 ^= -901788199 - num - num2;
					num5 ^= (-1215059785 ^ num) + num2 + -~~-(-~~-~-~(num + -1436041937 ^ num2));
					num5 ^= ~-(-~~-(-~~-~((1874593741 ^ num) + num2)));
					decodeKey = num5;
					state = state & (num + 979877549 ^ num2) ^ 1436048481 - num - num2;
					if (((int)callerFlags & ~-(-~-~~-~-~(-1436041711 + num | num2))) == 0)
					{
						state = -1211528257 - num + num2;
					}
				}
				else
				{
					num5 = decodeKey;
				}
				// When state holds this value, a fixed three-character string is returned without
				// reading the resource.
				if (state == (num ^ 1213696935 ^ num2))
				{
					return new string(new[]
					{
						(char)(num + -1436041605 + num2),
						'0',
						(char)(1436041637 - num ^ num2)
					});
				}
				num7 = cpno ^ (-101300863 ^ num) + num2 ^ num5;
				num7 ^= num + -1888253728 - num2;
				reader.GetStream().Position = num7;
				if (sharedKey != null)
				{
					array = sharedKey;
				}
				else
				{
					short num8;
					if (keyLength == -1)
					{
						// A keyLength of -1 means each entry stores its own key length, read at
						// its position.
						num8 = (short)(reader.ReadInt16() ^ (-1211587067 - num ^ num2) ^ num7);
					}
					else
					{
						num8 = keyLength;
					}
					if (num8 != 0)
					{
						array = reader.ReadBytes(num8);
						for (int i = 0; i != array.Length; i++)
						{
							// Each key byte is XORed with one byte of decodeKey, cycling through
							// its four bytes from low to high.
							array[i] ^= (byte)(decodeKey >> ((3 & i) << 3));
						}
					}
					else
					{
						array = null;
					}
				}
				num9 = reader.ReadInt32() ^ num7 ^ -~-~~-(-~~(num + 270986619 + num2)) ^ num5;
				// This header value marks a redirect: the next four bytes build a new id, and the
				// loop looks that id up instead.
				if (num9 != (-1211572221 - num | num2))
				{
					break;
				}
				byte[] array2 = reader.ReadBytes(4);
				cpno = (1307152204 ^ num) + num2 ^ num5;
				cpno = (array2[2] | (array2[3] << 16) | (array2[0] << 8) | (array2[1] << 24)) ^ -cpno;
			}
			// Three header bits select decompression, skipping the cache and
			// one-byte-per-character text; the masked remainder is the payload length.
			bool flag2 = (num9 & (num + -935911429 - num2)) != 0;
			bool flag3 = (num9 & (139927581 ^ num ^ num2)) != 0;
			bool flag4 = (num9 & (1972912605 - num ^ num2)) != 0;
			num9 &= -943136764 - num + num2;
			byte[] array3 = Decryptor.yh(array, reader.ReadBytes(num9));
			if ((publicKeyToken != null) != (state != (1213180059 ^ num ^ num2)))
			{
				for (int j = 0; j < num9; j++)
				{
					byte b = publicKeyToken[7 & j];
					// Rotates the token byte left by three bits before XORing; the eight token
					// bytes repeat across the payload.
					b = (byte)((b << 3) | (b >> 5));
					array3[j] = (byte)(array3[j] ^ b);
				}
			}
			int num10 = state - 12;
			byte[] src;
			int num11;
			if (!flag2)
			{
				src = array3;
				num11 = num9;
			}
			else
			{
				// Compressed payloads start with the expanded length in four bytes in a permuted
				// order; Decompress starts after them.
				num11 = array3[2] | (array3[0] << 16) | (array3[3] << 8) | (array3[1] << 24);
				src = new byte[num11];
				Decompress(array3, 4, src);
			}
			if (flag4 && num10 == -1434433891 + num + num2)
			{
				char[] array4 = new char[num11];
				for (int k = 0; k < num11; k++)
				{
					array4[k] = (char)src[k];
				}
				text = new string(array4);
			}
			else
			{
				// Otherwise the bytes are decoded as UTF-16 little-endian, two bytes per
				// character.
				text = Encoding.Unicode.GetString(src, 0, src.Length);
			}
			num10 += (1436041604 - num ^ num2) + (3 & num10) << 5;
			if (num10 != (-1216317601 ^ num) + num2)
			{
				int num12 = num9 + cpno ^ 1436978261 - num - num2 ^ num10 & (num + 1211573488 ^ num2);
				StringBuilder stringBuilder2 = new StringBuilder();
				int num13 = 1436041781 - num - num2;
				stringBuilder2.Append((char)(byte)num13);
				// When this state check does not match, the text is replaced by an integer
				// formatted with a one-character format string.
				text = num12.ToString(stringBuilder2.ToString());
			}
			if (!flag3)
			{
				text = string.Intern(text);
				// Stored under cpno, which after a redirect is the target id, so a later lookup of
				// the original id misses the cache and follows the redirect again.
				cache.AddValue(cpno, text);
				if (cache.Count() == num + -1436041242 + num2)
				{
					// After a set number of cached strings the stream is closed and the key
					// material is cleared; a later miss sets everything up again.
					reader.Close();
					reader = null;
					publicKeyToken = null;
					sharedKey = null;
				}
			}
			return text;
		}
		finally
		{
			Monitor.Exit(obj);
		}
	}
}
