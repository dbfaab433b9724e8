/*
 * Converts strings to and from Base64 text that is DES-encrypted in CBC mode, with the key chosen
 * from the current game difficulty. Encrypt and Decrypt rebuild the same cipher settings on each
 * call. A string therefore only decrypts to its text while the difficulty matches the one it was
 * encrypted under. Every difficulty other than super shares the basic key.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class Crypto : MonoBehaviour
{
    public static string Decrypt(string encryptedString)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Mode = CipherMode.CBC;
        des.Padding = PaddingMode.Zeros;

        switch (GameManager.Instance.difficulty)
        {
            case Difficulty.basic:
                // DES needs an 8-byte key; each key string is 8 ASCII characters, so it yields
                // exactly 8 bytes.
                des.Key = Encoding.ASCII.GetBytes("KEYBASIC");
                break;
            case Difficulty.super:
                des.Key = Encoding.ASCII.GetBytes("KEYSUPER");
                break;
            default:
                des.Key = Encoding.ASCII.GetBytes("KEYBASIC");
                break;
        }
        // Both directions use the key as the IV, so a string comes back whole under its difficulty.
        des.IV = des.Key;
                
        // The decryptor leaves the zero padding in place, so the returned text can end with '\0'
        // characters; input that is not valid Base64 throws before decryption starts.
        using (var ms = new MemoryStream(System.Convert.FromBase64String(encryptedString)))
            using (var cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Read))
            using (var sr = new StreamReader(cs, Encoding.ASCII))
                return sr.ReadToEnd();
    }

    public static string Encrypt(string decryptedString)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Mode = CipherMode.CBC;
        // Zero padding fills the last 8-byte block with zero bytes: a 10-byte string becomes 16
        // bytes, or 24 Base64 characters.
        des.Padding = PaddingMode.Zeros;
        
        switch (GameManager.Instance.difficulty)
        {
            case Difficulty.basic:
                des.Key = Encoding.ASCII.GetBytes("KEYBASIC");
                break;
            case Difficulty.super:
                des.Key = Encoding.ASCII.GetBytes("KEYSUPER");
                break;
            default:
                des.Key = Encoding.ASCII.GetBytes("KEYBASIC");
                break;
        }
        // Both directions use the key as the IV, so a string comes back whole under its difficulty.
        des.IV = des.Key;
                
        using (var ms = new MemoryStream())
        using (var cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
        {
            byte[] decryptedBytes = Encoding.Default.GetBytes(decryptedString);
            cs.Write(decryptedBytes, 0, decryptedBytes.Length);
            // FlushFinalBlock pads and writes the last block, and must run before ms.ToArray, or
            // the final block would be missing from the output.
            cs.FlushFinalBlock();
            return System.Convert.ToBase64String(ms.ToArray());
        }
    }
}
