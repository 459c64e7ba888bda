// Stand-in for the EncryptedPlayerPrefs plug-in, which can't be had here: ints kept in PlayerPrefs,
// each encrypted (AES) with a key made from the keys that data sets, and bound to its own name.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs {
	public static string[] keys;

	static Aes Cipher() {
		Aes aes = Aes.Create();
		aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(string.Join("\n", keys)));
		return aes;
	}

	public static bool HasKey(string key) {
		return PlayerPrefs.HasKey(key);
	}

	public static void SetInt(string key, int value) {
		byte[] plain = Encoding.UTF8.GetBytes(key + ":" + value);
		PlayerPrefs.SetString(key, Convert.ToBase64String(Cipher().EncryptEcb(plain, PaddingMode.PKCS7)));
	}

	/// <summary>0 for a value that is missing, or not written under this key with these keys.</summary>
	public static int GetInt(string key) {
		try {
			string plain = Encoding.UTF8.GetString(Cipher().DecryptEcb(Convert.FromBase64String(PlayerPrefs.GetString(key)), PaddingMode.PKCS7));
			return plain.StartsWith(key + ":") ? int.Parse(plain.Substring(key.Length + 1)) : 0;
		} catch (CryptographicException) {
			return 0;
		}
	}
}
