/*
 * Produces MD5 digests and symmetric cipher objects, choosing between platform crypto classes and
 * a hand-written MD5 according to the machine's FIPS-only policy. The static constructor fills
 * every shared field, including the MD5 constant table that the four round helpers read, before
 * any member runs. IsFipsOnly reads the policy once through LoadFipsSetting and caches it, and
 * both ComputeHash2 and CreateSymmetricAlgorithm branch on that cached flag. ComputeMd5 pads the
 * input, walks it in 64-byte blocks through the round helpers and RotateLeft, and packs the four
 * registers into a 16-byte digest.
 */
namespace SecureResources
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;

    internal partial class ResourceDecryptor
    {
        private static ProviderSlot providerCache;
        private static TransformSlot transformCache;
        private static long streamPosition;
        private static SortedList entryIndex;
        private static bool isBusy;
        private static bool isDisposed;
        private static StreamState streamState;
        private static BufferState bufferState;
        private static byte[] pendingBuffer;
        internal static Hashtable SettingsTable;
        /// <summary>
        /// Cached result of the FIPS policy read; it stays false if reading the policy throws.
        /// </summary>
        private static bool fipsOnlyMode;
        internal static HandlerInfo PrimaryHandler;
        internal static HandlerInfo SecondaryHandler;
        private static int lastIndex;
        private static int[] indexBuffer;
        private static IntPtr moduleHandle;
        private static byte[] keyBytes;
        private static ConfigHolder configState;
        private static object pathList;
        /// <summary>
        /// Assembly of the type resolved by metadata token in the static constructor.
        /// </summary>
        private static Assembly ownerAssembly;
        private static IntPtr procHandle;
        private static PolicyHolder policyHolder;
        private static int version;
        private static IntPtr libraryHandle;
        private static int sequence;
        private static long totalLength;
        /// <summary>
        /// The 64 additive round constants; each Round helper reads entry step - 1, so step 1 uses
        /// index 0 and step 64 uses index 63.
        /// </summary>
        private static uint[] md5Constants;
        private static bool isAesAvailable;
        private static byte[] tempBuffer;
        /// <summary>
        /// Set after the first policy read, so IsFipsOnly consults CryptoConfig at most once, even
        /// when that read failed.
        /// </summary>
        private static bool fipsChecked;
        [TypeListAttribute(typeof(TypeListAttribute.ElementTypeHint<object>[]))]
        private static bool useDefaultKeys;
        private static byte[] outputBuffer;
        private static IntPtr kernelHandle;

        [DllImport("kernel32", EntryPoint = "LoadLibrary")]
        public static extern IntPtr LoadLibrary(string fileName);

        [DllImport("kernel32", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi)]
        public static extern IntPtr GetProcAddress(IntPtr module, string procName);

        /// <summary>
        /// Sets every static field to a known starting value; the runtime runs this before the
        /// first static member access, so md5Constants is filled before ComputeMd5 can run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ResourceDecryptor()
        {
            isDisposed = false;
            // Resolves a type handle from a metadata token through MetadataAccess and keeps only
            // the assembly that declares it.
            ownerAssembly = Type.GetTypeFromHandle(MetadataAccess.MetadataResolver.GetTypeHandle(33554462)).Assembly;
            md5Constants = new uint[]
            {
                3614090360u, 3905402710u, 606105819u, 3250441966u, 4118548399u, 1200080426u, 2821735955u, 4249261313u,
                1770035416u, 2336552879u, 4294925233u, 2304563134u, 1804603682u, 4254626195u, 2792965006u, 1236535329u,
                4129170786u, 3225465664u, 643717713u, 3921069994u, 3593408605u, 38016083u, 3634488961u, 3889429448u,
                568446438u, 3275163606u, 4107603335u, 1163531501u, 2850285829u, 4243563512u, 1735328473u, 2368359562u,
                4294588738u, 2272392833u, 1839030562u, 4259657740u, 2763975236u, 1272893353u, 4139469664u, 3200236656u,
                681279174u, 3936430074u, 3572445317u, 76029189u, 3654602809u, 3873151461u, 530742520u, 3299628645u,
                4096336452u, 1126891415u, 2878612391u, 4237533241u, 1700485571u, 2399980690u, 4293915773u, 2240044497u,
                1873313359u, 4264355552u, 2734768916u, 1309151649u, 4149444226u, 3174756917u, 718787259u, 3951481745u
            };
            // Both FIPS flags start false, so the policy is read lazily on the first IsFipsOnly
            // call rather than here.
            fipsChecked = false;
            fipsOnlyMode = false;
            pendingBuffer = new byte[0];
            outputBuffer = new byte[0];
            keyBytes = new byte[0];
            tempBuffer = new byte[0];
            kernelHandle = IntPtr.Zero;
            moduleHandle = IntPtr.Zero;
            pathList = new string[0];
            indexBuffer = new int[0];
            version = 1;
            entryIndex = new SortedList();
            sequence = 0;
            streamPosition = 0L;
            PrimaryHandler = null;
            SecondaryHandler = null;
            totalLength = 0L;
            lastIndex = 0;
            isBusy = false;
            isAesAvailable = false;
            procHandle = IntPtr.Zero;
            useDefaultKeys = false;
            SettingsTable = new Hashtable();
            providerCache = null;
            configState = null;
            streamState = null;
            policyHolder = null;
            transformCache = null;
            bufferState = null;
            libraryHandle = IntPtr.Zero;
            // UseMachineKeyStore is process-wide; the empty catch keeps a failure here from
            // escaping the static constructor, which would surface as a
            // TypeInitializationException on every later use of this class.
            try
            {
                RSACryptoServiceProvider.UseMachineKeyStore = true;
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetState()
        {
        }

        /// <summary>
        /// Computes MD5 in managed code: it pads the input to a multiple of 64 bytes, mixes each
        /// block into four registers and returns them as 16 bytes; an empty array yields one padded
        /// block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte[] ComputeMd5(byte[] data)
        {
            uint[] words = new uint[16];

            // Padding in bits that brings the length to 448 mod 512. For 10 bytes, 448 - 80 = 368;
            // for 60 bytes, 448 - 480 = -32, which the next line turns into 480.
            int padBits = 448 - data.Length * 8 % 512;
            uint padLength = (uint)((padBits + 512) % 512);
            // At exactly 448 mod 512, for example 56 bytes, a whole extra 512-bit block is added,
            // because at least the 0x80 marker byte must fit.
            if (padLength == 0u)
            {
                padLength = 512u;
            }

            // Data plus padding plus an 8-byte length, always a multiple of 64: 10 bytes give 10 +
            // 46 + 8 = 64, and 56 bytes give 56 + 64 + 8 = 128.
            uint totalSize = (uint)(data.Length + (long)(padLength / 8u) + 8L);
            ulong bitLength = (ulong)data.Length * 8ul;
            byte[] message = new byte[totalSize];
            for (int i = 0; i < data.Length; i++)
            {
                message[i] = data[i];
            }
            // Marker bit right after the data; padLength is at least 8 bits, so index data.Length
            // is always inside the array.
            message[data.Length] |= 128;
            // Writes the bit length little-endian into the last 8 bytes: i = 8 puts the lowest
            // byte at totalSize - 8, and i = 1 puts the highest at totalSize - 1.
            for (int i = 8; i > 0; i--)
            {
                message[totalSize - i] = (byte)(bitLength >> (8 - i) * 8 & 255ul);
            }

            // Number of 32-bit words, so wordCount / 16 equals message.Length / 64, the number of
            // blocks.
            uint wordCount = (uint)(message.Length * 8) / 32u;
            // Standard MD5 initial chaining values.
            uint a = 1732584193u;
            uint b = 4023233417u;
            uint c = 2562383102u;
            uint d = 271733878u;

            for (uint block = 0u; block < wordCount / 16u; block++)
            {
                uint offset = block << 6;
                // j runs 0, 4, ..., 60, giving 16 little-endian words from the 64-byte block at
                // offset.
                for (uint j = 0u; j < 61u; j += 4u)
                {
                    words[j >> 2] = (uint)message[offset + j + 3u] << 24
                        | (uint)message[offset + j + 2u] << 16
                        | (uint)message[offset + j + 1u] << 8
                        | message[offset + j];
                }

                // Register values before this block, added back after the 64 steps.
                uint savedA = a;
                uint savedB = b;
                uint savedC = c;
                uint savedD = d;

                // Each call rotates the register roles from (a,b,c,d) to (d,a,b,c), so every
                // register is updated in turn; wordIndex, shift and the 1-based step choose the
                // message word, rotation and constant.
                RoundF(ref a, b, c, d, 0u, 7, 1u, words);
                RoundF(ref d, a, b, c, 1u, 12, 2u, words);
                RoundF(ref c, d, a, b, 2u, 17, 3u, words);
                RoundF(ref b, c, d, a, 3u, 22, 4u, words);
                RoundF(ref a, b, c, d, 4u, 7, 5u, words);
                RoundF(ref d, a, b, c, 5u, 12, 6u, words);
                RoundF(ref c, d, a, b, 6u, 17, 7u, words);
                RoundF(ref b, c, d, a, 7u, 22, 8u, words);
                RoundF(ref a, b, c, d, 8u, 7, 9u, words);
                RoundF(ref d, a, b, c, 9u, 12, 10u, words);
                RoundF(ref c, d, a, b, 10u, 17, 11u, words);
                RoundF(ref b, c, d, a, 11u, 22, 12u, words);
                RoundF(ref a, b, c, d, 12u, 7, 13u, words);
                RoundF(ref d, a, b, c, 13u, 12, 14u, words);
                RoundF(ref c, d, a, b, 14u, 17, 15u, words);
                RoundF(ref b, c, d, a, 15u, 22, 16u, words);

                // Second round takes words (1 + 5k) mod 16: 1, 6, 11, 0, 5, and so on.
                RoundG(ref a, b, c, d, 1u, 5, 17u, words);
                RoundG(ref d, a, b, c, 6u, 9, 18u, words);
                RoundG(ref c, d, a, b, 11u, 14, 19u, words);
                RoundG(ref b, c, d, a, 0u, 20, 20u, words);
                RoundG(ref a, b, c, d, 5u, 5, 21u, words);
                RoundG(ref d, a, b, c, 10u, 9, 22u, words);
                RoundG(ref c, d, a, b, 15u, 14, 23u, words);
                RoundG(ref b, c, d, a, 4u, 20, 24u, words);
                RoundG(ref a, b, c, d, 9u, 5, 25u, words);
                RoundG(ref d, a, b, c, 14u, 9, 26u, words);
                RoundG(ref c, d, a, b, 3u, 14, 27u, words);
                RoundG(ref b, c, d, a, 8u, 20, 28u, words);
                RoundG(ref a, b, c, d, 13u, 5, 29u, words);
                RoundG(ref d, a, b, c, 2u, 9, 30u, words);
                RoundG(ref c, d, a, b, 7u, 14, 31u, words);
                RoundG(ref b, c, d, a, 12u, 20, 32u, words);

                // Third round takes words (5 + 3k) mod 16: 5, 8, 11, 14, 1, and so on.
                RoundH(ref a, b, c, d, 5u, 4, 33u, words);
                RoundH(ref d, a, b, c, 8u, 11, 34u, words);
                RoundH(ref c, d, a, b, 11u, 16, 35u, words);
                RoundH(ref b, c, d, a, 14u, 23, 36u, words);
                RoundH(ref a, b, c, d, 1u, 4, 37u, words);
                RoundH(ref d, a, b, c, 4u, 11, 38u, words);
                RoundH(ref c, d, a, b, 7u, 16, 39u, words);
                RoundH(ref b, c, d, a, 10u, 23, 40u, words);
                RoundH(ref a, b, c, d, 13u, 4, 41u, words);
                RoundH(ref d, a, b, c, 0u, 11, 42u, words);
                RoundH(ref c, d, a, b, 3u, 16, 43u, words);
                RoundH(ref b, c, d, a, 6u, 23, 44u, words);
                RoundH(ref a, b, c, d, 9u, 4, 45u, words);
                RoundH(ref d, a, b, c, 12u, 11, 46u, words);
                RoundH(ref c, d, a, b, 15u, 16, 47u, words);
                RoundH(ref b, c, d, a, 2u, 23, 48u, words);

                // Fourth round takes words 7k mod 16: 0, 7, 14, 5, 12, and so on.
                RoundI(ref a, b, c, d, 0u, 6, 49u, words);
                RoundI(ref d, a, b, c, 7u, 10, 50u, words);
                RoundI(ref c, d, a, b, 14u, 15, 51u, words);
                RoundI(ref b, c, d, a, 5u, 21, 52u, words);
                RoundI(ref a, b, c, d, 12u, 6, 53u, words);
                RoundI(ref d, a, b, c, 3u, 10, 54u, words);
                RoundI(ref c, d, a, b, 10u, 15, 55u, words);
                RoundI(ref b, c, d, a, 1u, 21, 56u, words);
                RoundI(ref a, b, c, d, 8u, 6, 57u, words);
                RoundI(ref d, a, b, c, 15u, 10, 58u, words);
                RoundI(ref c, d, a, b, 6u, 15, 59u, words);
                RoundI(ref b, c, d, a, 13u, 21, 60u, words);
                RoundI(ref a, b, c, d, 4u, 6, 61u, words);
                RoundI(ref d, a, b, c, 11u, 10, 62u, words);
                RoundI(ref c, d, a, b, 2u, 15, 63u, words);
                RoundI(ref b, c, d, a, 9u, 21, 64u, words);

                a += savedA;
                b += savedB;
                c += savedC;
                d += savedD;
            }

            // BitConverter emits each register in the machine's byte order, and the registers are
            // laid out a, b, c, d.
            byte[] digest = new byte[16];
            Array.Copy(BitConverter.GetBytes(a), 0, digest, 0, 4);
            Array.Copy(BitConverter.GetBytes(b), 0, digest, 4, 4);
            Array.Copy(BitConverter.GetBytes(c), 0, digest, 8, 4);
            Array.Copy(BitConverter.GetBytes(d), 0, digest, 12, 4);
            return digest;
        }

        /// <summary>
        /// First-round step: (b &amp; c) | (~b &amp; d) takes each bit from c where b is 1 and from
        /// d where b is 0. The result is b plus the rotated sum, with uint arithmetic wrapping
        /// modulo 2^32.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RoundF(ref uint a, uint b, uint c, uint d, uint wordIndex, ushort shift, uint step, object words)
        {
            a = b + RotateLeft(a + (b & c | ~b & d) + ((uint[])words)[wordIndex] + md5Constants[step - 1u], shift);
        }

        /// <summary>
        /// Second-round step: (b &amp; d) | (c &amp; ~d) takes each bit from b where d is 1 and
        /// from c where d is 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RoundG(ref uint a, uint b, uint c, uint d, uint wordIndex, ushort shift, uint step, object words)
        {
            a = b + RotateLeft(a + (b & d | c & ~d) + ((uint[])words)[wordIndex] + md5Constants[step - 1u], shift);
        }

        /// <summary>
        /// Third-round step: the mixing function is the bitwise parity b ^ c ^ d.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RoundH(ref uint a, uint b, uint c, uint d, uint wordIndex, ushort shift, uint step, object words)
        {
            a = b + RotateLeft(a + (b ^ c ^ d) + ((uint[])words)[wordIndex] + md5Constants[step - 1u], shift);
        }

        /// <summary>
        /// Fourth-round step: the mixing function is c ^ (b | ~d); words arrives as object and is
        /// cast back to uint[].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RoundI(ref uint a, uint b, uint c, uint d, uint wordIndex, ushort shift, uint step, object words)
        {
            a = b + RotateLeft(a + (c ^ (b | ~d)) + ((uint[])words)[wordIndex] + md5Constants[step - 1u], shift);
        }

        /// <summary>
        /// 32-bit rotation. The callers pass counts from 4 to 23, so both shifts stay between 1 and
        /// 31; for count 7 this gives value &gt;&gt; 25 | value &lt;&lt; 7.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static uint RotateLeft(uint value, ushort count)
        {
            return value >> 32 - count | value << count;
        }

        /// <summary>
        /// Returns the FIPS-only flag, calling LoadFipsSetting only on the first call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsFipsOnly()
        {
            if (!fipsChecked)
            {
                LoadFipsSetting();
                fipsChecked = true;
            }
            return fipsOnlyMode;
        }

        /// <summary>
        /// Returns a new AES-family cipher: the CSP-backed AES class under a FIPS-only policy,
        /// otherwise RijndaelManaged, whose constructor is rejected when that policy is enforced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SymmetricAlgorithm CreateSymmetricAlgorithm()
        {
            SymmetricAlgorithm algorithm = null;
            if (IsFipsOnly())
            {
                algorithm = new AesCryptoServiceProvider();
            }
            else
            {
                try
                {
                    algorithm = new RijndaelManaged();
                }
                catch
                {
                    // Fallback when RijndaelManaged cannot be built: it creates
                    // AesCryptoServiceProvider by assembly and type name and unwraps the returned
                    // ObjectHandle; any failure here propagates to the caller.
                    algorithm = (SymmetricAlgorithm)Activator.CreateInstance("System.Core, Version=3.5.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089", "System.Security.Cryptography.AesCryptoServiceProvider").Unwrap();
                }
            }
            return algorithm;
        }

        /// <summary>
        /// Copies CryptoConfig.AllowOnlyFipsAlgorithms into fipsOnlyMode; on any exception the flag
        /// keeps its prior value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadFipsSetting()
        {
            try
            {
                fipsOnlyMode = CryptoConfig.AllowOnlyFipsAlgorithms;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns a 16-byte MD5 digest. The platform MD5CryptoServiceProvider is used when the
        /// FIPS-only policy is off, and ComputeMd5 when it is on, since that policy blocks the
        /// platform class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte[] ComputeHash2(byte[] data)
        {
            if (!IsFipsOnly())
            {
                return new MD5CryptoServiceProvider().ComputeHash(data);
            }
            return ComputeMd5(data);
        }
    }
}
