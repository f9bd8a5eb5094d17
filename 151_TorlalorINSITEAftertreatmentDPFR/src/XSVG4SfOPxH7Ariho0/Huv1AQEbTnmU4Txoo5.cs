/*
 * Reports whether an offset maps to a flagged entry. On first use it reads an embedded stream,
 * decrypts it with a symmetric cipher in CBC mode, and caches the result in XxtT1EEXdm. It also
 * caches a byte array in iFHTablURO, built from a string form of WZ0TdoJba3. Each call then reads
 * a 4-byte integer at offset o in the first cache and tests the second cache at that index.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
namespace XSVG4SfOPxH7Ariho0
{
    internal partial class Huv1AQEbTnmU4Txoo5
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Huv1AQEbTnmU4Txoo5.dLt3L9xtQDQQgIWrtT(typeof(Huv1AQEbTnmU4Txoo5.dLt3L9xtQDQQgIWrtT.B5cDLvTbhej5htLQw2<object>[]))]
        static internal bool uNv6QRL4Wp(int o)
        {
            // Decryption runs only while the cache is empty, so later calls reuse the stored
            // table.
            if (XxtT1EEXdm.Length == 0)
            {
                Huv1AQEbTnmU4Txoo5.ACEP2IUKL0U6S7MlCC reader = new Huv1AQEbTnmU4Txoo5.ACEP2IUKL0U6S7MlCC((Stream)gT6G7dw9SWJWTtaGvg(WZ0TdoJba3, "L0xABdJ0bJsio7wvTX.Ar22PwVYbUU4V2C8mI"));
                // The reader's stream is rewound to position 0 so that the following read takes
                // its full length from the start.
                vwI2G5bbYFJUS3sm2p(j2ok8x3sKyeG03K9UX(reader), 0L);
                fegKJsvovl47SwbmsB(true);
                byte[] encrypted = (byte[])pTuC1a4kvihhpomDmG(reader, (int)KyqQoeNx8viwc3meP7(j2ok8x3sKyeG03K9UX(reader)));

                byte[] key = new byte[32] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                byte[] iv = new byte[16] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

                byte[] token = (byte[])aAbo4fsgh2PB19IvtB(yMPQO4BolPoPUcL9sV(WZ0TdoJba3));
                // If the token is non-empty, its first eight bytes fill odd IV positions 1, 3, …
                // 15, and the even positions stay as initialised.
                if (token != null && token.Length > 0)
                {
                    iv[1] = token[0];
                    iv[3] = token[1];
                    iv[5] = token[2];
                    iv[7] = token[3];
                    iv[9] = token[4];
                    iv[11] = token[5];
                    iv[13] = token[6];
                    iv[15] = token[7];
                }

                SymmetricAlgorithm algorithm = (SymmetricAlgorithm)neCZLll7CbcuRkV4oO();
                wbEeho8lVf7R8V3ix7(algorithm, CipherMode.CBC);
                ICryptoTransform transform = (ICryptoTransform)tZHAZeGkqm89YZLSbi(algorithm, key, iv);
                Stream output = (Stream)weVJDhR1PB8aBrjgdC();
                CryptoStream cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);
                t8hSSq0Z9VCMlVFrOE(cryptoStream, encrypted, 0, encrypted.Length);
                // The final block must be flushed before the output is read back, or the last
                // decrypted bytes would be missing.
                ONv6uaAL1Kbr39P6Da(cryptoStream);
                XxtT1EEXdm = (byte[])wPoHYkQNsQietmxRIc(output);
                AKFuIlMMBe2fLHAcqs(output);
                AKFuIlMMBe2fLHAcqs(cryptoStream);
                jcH9GOYXBcOkW5j5tP(reader);
            }

            if (iFHTablURO.Length == 0)
            {
                iFHTablURO = (byte[])YFr63GS3Nt1ibiKV01(Jckj8bDrdEi0vXP1X2(WZ0TdoJba3).ToString());
            }

            // If fewer than four bytes remain after o, the swallowed exception leaves the index at
            // 0.
            int index = 0;
            try
            {
                byte[] indexBytes = new byte[4];
                indexBytes[0] = XxtT1EEXdm[o];
                indexBytes[1] = XxtT1EEXdm[o + 1];
                indexBytes[2] = XxtT1EEXdm[o + 2];
                indexBytes[3] = XxtT1EEXdm[o + 3];
                index = w52MrIJqY8kyAGhega(indexBytes, 0);
            }
            catch
            {
            }

            try
            {
                // An out-of-range index is also swallowed, so only a byte equal to 128 returns
                // true.
                if (iFHTablURO[index] == 128)
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
    }
}
