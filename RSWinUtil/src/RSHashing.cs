/*
 * Returns the SHA-1 digest of the first len bytes of input as 40 uppercase hex characters.
 */
using System;
using System.Security.Cryptography;

namespace RSWinUtil
{
    public class RSHashing
    {
        public string getSHA1(byte[] input, int len)
        {
            string hashString=null;
            try
            {
                var sha = new SHA1CryptoServiceProvider();

                byte[] hash = sha.ComputeHash(input,0,len);
                sha.Dispose();

                // BitConverter gives "AB-CD-..."; removing the dashes leaves plain hex.
                hashString = BitConverter.ToString(hash).Replace("-", "");

            }
            catch
            { }

            return hashString;
        }
    }
}
