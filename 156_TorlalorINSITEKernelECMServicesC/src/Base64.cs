using System;
using System.Collections.Generic;


namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45
{
    #region Public Classes

    /// <summary>
    /// Abstract with only static members, so it is never instantiated. DecryptData uses Decode,
    /// then Encode with an explicit byte count, then DecodeNumericString.
    /// </summary>
    public abstract class Base64
    {
        #region Constants
        private static char padChar;
        /// <summary>
        /// The characters used for encoding
        /// </summary>
        private static List<char> charMap = new List<char> { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P',
                                             'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', 'a', 'b', 'c', 'd', 'e', 'f',
                                             'g', 'h', 'i', 'j', 'k', 'l', 'm', 'n', 'o', 'p', 'q', 'r', 's', 't', 'u', 'v',
                                             'w', 'x', 'y', 'z', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '+', '/' };
        #endregion
        #region Public Methods
        /// <summary>
        /// The Encode Method
        /// </summary>
        /// <param name="rawString">A byte[]</param>
        /// <param name="dataSize"></param>
        /// <returns>An encoded string</returns>
        public static string Encode(byte[] rawString, Int32 dataSize)
        {
            // dataSize lets callers encode fewer bytes than the array holds, such as excluding a
            // padding byte.
            return null;
        }

        /// <summary>
        /// Method to Decode a Numeric String
        /// </summary>
        /// <param name="encodedString">a string</param>
        /// <returns>A decoded string</returns>
        public static string DecodeNumericString(string encodedString)
        {

            return null;
        }
        /// <summary>
        /// The Decode method
        /// </summary>
        /// <param name="encodedString">A String</param>
        /// <returns>A Byte Array</returns>
        public static byte[] Decode(string encodedString)
        {
            return null;
        }
        #endregion
    }

    #endregion
}
