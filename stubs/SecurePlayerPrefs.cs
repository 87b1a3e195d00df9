// Stand-in for the SecurePlayerPrefs helper: strings kept in PlayerPrefs, encrypted with the
// password (AES-GCM, key from its SHA-256), so the saved text is not the value.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class SecurePlayerPrefs {
    /// A missing key, or text that does not decrypt with the password, gives the default.
    public static string GetString(string key, string defaultValue, string password) {
        string saved = PlayerPrefs.GetString(key, null);
        if (saved == null) return defaultValue;
        try {
            byte[] data = Convert.FromBase64String(saved);
            byte[] plain = new byte[data.Length - 28];
            using (AesGcm aes = new AesGcm(SHA256.HashData(Encoding.UTF8.GetBytes(password)), 16)) {
                aes.Decrypt(data.AsSpan(0, 12), data.AsSpan(28), data.AsSpan(12, 16), plain);
            }
            return Encoding.UTF8.GetString(plain);
        } catch (Exception) {
            return defaultValue;
        }
    }

    public static void SetString(string key, string value, string password) {
        byte[] plain = Encoding.UTF8.GetBytes(value);
        byte[] data = new byte[28 + plain.Length];
        RandomNumberGenerator.Fill(data.AsSpan(0, 12));
        using (AesGcm aes = new AesGcm(SHA256.HashData(Encoding.UTF8.GetBytes(password)), 16)) {
            aes.Encrypt(data.AsSpan(0, 12), plain, data.AsSpan(28), data.AsSpan(12, 16));
        }
        PlayerPrefs.SetString(key, Convert.ToBase64String(data));
    }
}
