// Stand-in for PlayerPrefsX (arrays in PlayerPrefs): each array is kept as JSON text in one PlayerPrefs
// string, which gives back any text and every float bit for bit.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetVector3Array(string key, Vector3[] vectors)
	{
		List<float> floats = new List<float>();
		foreach (Vector3 v in vectors)
			floats.AddRange(new[] { v.x, v.y, v.z });
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(floats));
	}

	public static Vector3[] GetVector3Array(string key)
	{
		float[] f = Get<float[]>(key);
		Vector3[] vectors = new Vector3[f.Length / 3];
		for (int i = 0; i < vectors.Length; i++)
			vectors[i] = new Vector3(f[i * 3], f[i * 3 + 1], f[i * 3 + 2]);
		return vectors;
	}

	public static void SetQuaternionArray(string key, Quaternion[] quaternions)
	{
		List<float> floats = new List<float>();
		foreach (Quaternion q in quaternions)
			floats.AddRange(new[] { q.x, q.y, q.z, q.w });
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(floats));
	}

	public static Quaternion[] GetQuaternionArray(string key)
	{
		float[] f = Get<float[]>(key);
		Quaternion[] quaternions = new Quaternion[f.Length / 4];
		for (int i = 0; i < quaternions.Length; i++)
			quaternions[i] = new Quaternion(f[i * 4], f[i * 4 + 1], f[i * 4 + 2], f[i * 4 + 3]);
		return quaternions;
	}

	public static void SetStringArray(string key, string[] strings)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(strings));
	}

	public static string[] GetStringArray(string key)
	{
		return Get<string[]>(key);
	}

	static T Get<T>(string key)
	{
		string text = PlayerPrefs.GetString(key);
		return JsonSerializer.Deserialize<T>(text.Length > 0 ? text : "[]");
	}
}
