// ObscuredPrefs of the anti-cheat package: a small working replacement that keeps the values in
// PlayerPrefs as they are, with no encoding.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static int GetInt(string key) => PlayerPrefs.GetInt(key);
        public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
        public static float GetFloat(string key) => PlayerPrefs.GetFloat(key);
        public static void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);
    }
}
