/*
 * Forwards each call to Unity's PlayerPrefs unchanged, except for longs, which are written as
 * decimal text and parsed back. SaveFile keeps one instance as its Store, and CryptedSaveFile
 * wraps that same instance, so every save file reads and writes through here.
 */
using System;
using UnityEngine;

namespace SYMETRO.SaveX
{
    /// <summary>
    /// The plain store under every save file: Unity's PlayerPrefs. PlayerPrefs has no longs, so
    /// they are kept as text.
    /// </summary>
    public class PlayerPrefsStore : IPlayerPrefs
    {
        public bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        public void DeleteAll()
        {
            PlayerPrefs.DeleteAll();
        }

        public void Save()
        {
            PlayerPrefs.Save();
        }


        public void SetInt(string key, int val)
        {
            PlayerPrefs.SetInt(key, val);
        }

        public void SetLong(string key, long val)
        {
            // Written as decimal text, so a value such as 5000000000, which an int key could not
            // hold, survives whole.
            PlayerPrefs.SetString(key, val.ToString());
        }

        public void SetString(string key, string val)
        {
            PlayerPrefs.SetString(key, val);
        }

        public void SetFloat(string key, float val)
        {
            PlayerPrefs.SetFloat(key, val);
        }


        public int GetInt(string key, int defaultValue = 0)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public long GetLong(string key, long defaultValue = 0L)
        {
            long value;
            // A missing key reads as an empty string, which fails TryParse, so a missing key and
            // any non-numeric text both give defaultValue.
            return Int64.TryParse(PlayerPrefs.GetString(key), out value) ? value : defaultValue;
        }

        public string GetString(string key, string defaultValue = "")
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public float GetFloat(string key, float defaultValue = 0.0f)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }
    }
}
