using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Shared helpers: sounds and scene loads through GameHelper, the cipher of the saved values, time
/// text, sound muting and TrashMan bins.
/// </summary>
public static class Utils
{
	public static void PlaySound(GameConst.GameSound sound)
	{
		GameHelper.Instance.soundManager.PlaySound(sound.ToString(), enmSoundType.SOUND);
	}

	public static void PlaySound(GameConst.GameSound sound, Vector3 position)
	{
		GameHelper.Instance.soundManager.PlaySound(sound.ToString(), enmSoundType.SOUND, position);
	}

	public static void LoadLevel(GameConst.SCENE scene)
	{
		GameHelper.Instance.menuManager.LoadLevel(scene);
	}

	public static void RateUs()
	{
		Application.OpenURL(APIConsts.ANDROID_RATE_LINK);
	}

	/// <summary>
	/// Whole seconds as "mm:ss", e.g. 75 gives "01:15".
	/// </summary>
	public static string ConvertTimeFormat(int seconds)
	{
		return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}

	/// <summary>
	/// Mutes every AudioSource under go, inactive ones included, while sound is off.
	/// </summary>
	public static void SoundSetting(GameObject go)
	{
		foreach (AudioSource source in go.GetComponentsInChildren<AudioSource>(true))
		{
			source.mute = (APIConsts.soundEnabled == APIConsts.FALSE);
		}
	}

	public static void CreateTrashManRecycleBin(GameObject prefab, int count)
	{
		TrashMan.manageRecycleBin(new TrashManRecycleBin { prefab = prefab, instancesToPreallocate = count });
	}

	#region Encryption
	/// <summary>
	/// AES with the SHA256 of key and the MD5 of iv, so any key and iv strings work; Base64 out.
	/// </summary>
	public static string Encrypt(string text, string key, string iv)
	{
		using (Aes aes = CreateAes(key, iv))
		{
			byte[] data = Encoding.UTF8.GetBytes(text);
			return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
		}
	}

	/// <summary>
	/// A value that is not Base64 or was made with another key gives string.Empty, which callers
	/// fail to parse and read as 0.
	/// </summary>
	public static string Decrypt(string text, string key, string iv)
	{
		try
		{
			using (Aes aes = CreateAes(key, iv))
			{
				byte[] data = Convert.FromBase64String(text);
				return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
			}
		}
		catch (Exception)
		{
			return string.Empty;
		}
	}

	private static Aes CreateAes(string key, string iv)
	{
		Aes aes = Aes.Create();
		aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
		aes.IV = MD5.HashData(Encoding.UTF8.GetBytes(iv));
		return aes;
	}
	#endregion
}
