/*
 * XORs every character of the input with the given number; calling Crypt again with the same
 * number restores the original string.
 */
using System.Linq;
using System.Text;

namespace Torlalor.UpdateManager.Utilities
{
  public static class Cryption
    {
        public static string Crypt(string input, int number)
        {
            StringBuilder sb = new StringBuilder(input.Length);
            foreach (char c in input.ToCharArray())
            {
                sb.Append((char)(c ^ number));
            }

            return sb.ToString();
        }
    }
}
