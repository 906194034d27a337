/*
 * Converts a password to and from a hex string in which each character's low byte is XORed with
 * 0xFF and written as two hex digits.
 */
using Eltima;
using sec.model;
using System;
using System.Linq;

namespace sec.service
{
    static class Password
    {
        internal static string DecodePassword(string pwd)
        {
            if (string.IsNullOrEmpty(pwd))
            {
                return "";
            }
            // Each pair of hex digits gives one character, so an odd trailing digit is dropped by
            // the integer division.
            char[] arr = new char[pwd.Length / 2];
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = ((char)(Convert.ToByte(pwd.Substring(i * 2, 2), 16) ^ 0xFF));
            }
            return new string(arr);
        }
        internal static string EncodePassword(string password)
        {
            // Null is treated as empty; for example 'A' (0x41) XOR 0xFF is 0xBE, written "BE",
            // which DecodePassword turns back into 'A'.
            return string.Join("", (password ?? "").Select(c => ((byte)c ^ 0xFF).ToString("X2")));
        }
    }
}
