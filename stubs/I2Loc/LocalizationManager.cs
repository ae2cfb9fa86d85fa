// Stand-in for I2 Localization's LocalizationManager and language sources (terms read from Resources/I2Languages.json).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;

namespace I2.Loc
{
    public class LanguageData
    {
        public string Name;
        public string Code;
    }

    /// <summary>One terms file: its languages, and per term one translation per language in that order.</summary>
    public class LanguageSourceData
    {
        public List<LanguageData> mLanguages = new List<LanguageData>();
        public Dictionary<string, string[]> mDictionary = new Dictionary<string, string[]>();

        /// <summary>Reads {"languages":[{"name":..,"code":..}],"terms":{"term":["first language", ...]}}.</summary>
        public static LanguageSourceData Load(string path)
        {
            var source = new LanguageSourceData();
            using (var doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (var l in doc.RootElement.GetProperty("languages").EnumerateArray())
                    source.mLanguages.Add(new LanguageData { Name = l.GetProperty("name").GetString(), Code = l.GetProperty("code").GetString() });
                foreach (var t in doc.RootElement.GetProperty("terms").EnumerateObject())
                    source.mDictionary[t.Name] = t.Value.EnumerateArray().Select(v => v.GetString()).ToArray();
            }
            return source;
        }
    }

    public delegate void OnLocalizeCallback();

    public static class LocalizationManager
    {
        public static readonly List<LanguageSourceData> Sources = new List<LanguageSourceData>();

        /// <summary>Raised after the current language changed.</summary>
        public static event OnLocalizeCallback OnLocalizeEvent;

        const string PrefsKey = "I2 Language";
        static string currentLanguage;
        static bool changeCultureInfo;
        static readonly CultureInfo startCulture = CultureInfo.CurrentCulture, startUICulture = CultureInfo.CurrentUICulture;

        static LocalizationManager()
        {
            EngineHost.OnReset += () =>
            {
                Sources.Clear();
                currentLanguage = null;
                OnLocalizeEvent = null;
                if (changeCultureInfo) { CultureInfo.CurrentCulture = startCulture; CultureInfo.CurrentUICulture = startUICulture; }
                changeCultureInfo = false;
            };
        }

        public static string TermsFilePath => Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.json");

        /// <summary>(Re)loads the terms file.</summary>
        public static void UpdateSources()
        {
            Sources.Clear();
            Sources.Add(LanguageSourceData.Load(TermsFilePath));
        }

        static void initializeIfNeeded()
        {
            if (Sources.Count == 0)
                UpdateSources();
        }

        static IEnumerable<LanguageData> languages
        {
            get { initializeIfNeeded(); return Sources.SelectMany(s => s.mLanguages); }
        }

        /// <summary>
        /// The language in use: the one last chosen (kept in PlayerPrefs), else the system's, else the
        /// first. Setting a language that is not supported is ignored; a change raises OnLocalizeEvent.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                if (currentLanguage == null)
                {
                    var system = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                    currentLanguage = GetSupportedLanguage(PlayerPrefs.GetString(PrefsKey, ""))
                        ?? languages.FirstOrDefault(l => l.Code == system)?.Name ?? languages.First().Name;
                    setupCulture();
                }
                return currentLanguage;
            }
            set
            {
                var language = GetSupportedLanguage(value);
                if (language == null || language == CurrentLanguage)
                    return;
                currentLanguage = language;
                PlayerPrefs.SetString(PrefsKey, language);
                setupCulture();
                OnLocalizeEvent?.Invoke();
            }
        }

        public static string CurrentLanguageCode => languages.First(l => l.Name == CurrentLanguage).Code;

        /// <summary>The supported language named (or coded) so, also "English (Canada)" for "English"; null if none.</summary>
        public static string GetSupportedLanguage(string language, bool allowDiscartingRegion = true)
        {
            if (string.IsNullOrEmpty(language))
                return null;
            var found = languages.FirstOrDefault(l => l.Name == language || l.Code == language);
            if (found == null && allowDiscartingRegion)
            {
                var bare = language.Split('(')[0].Split('-')[0].Trim();
                found = languages.FirstOrDefault(l => l.Name.Split('(')[0].Trim() == bare || l.Code == bare);
            }
            return found?.Name;
        }

        /// <summary>
        /// Initialize and SkipDisabled are ignored here. I2 Localization can leave out languages
        /// that are disabled, but this stub's LanguageData has no disabled flag, so every listed
        /// language counts.
        /// </summary>
        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true, bool SkipDisabled = true) =>
            GetSupportedLanguage(Language, AllowDiscartingRegion) != null;

        /// <summary>
        /// SkipDisabled is ignored, so every language from every source is returned, and names
        /// shared across sources are listed once.
        /// </summary>
        public static List<string> GetAllLanguages(bool SkipDisabled = true) => languages.Select(l => l.Name).Distinct().ToList();

        /// <summary>The term's translation in the current language, or null when the term is unknown.</summary>
        public static string GetTermTranslation(string Term)
        {
            var language = CurrentLanguage;
            foreach (var source in Sources)
            {
                int index = source.mLanguages.FindIndex(l => l.Name == language);
                if (index >= 0 && Term != null && source.mDictionary.TryGetValue(Term, out var translations) && index < translations.Length)
                    return translations[index];
            }
            return null;
        }

        /// <summary>Replaces each {[NAME]} with the value that a params manager on the object gives for NAME.</summary>
        public static void ApplyLocalizationParams(ref string translation, GameObject root)
        {
            if (translation == null || root == null)
                return;
            var managers = root.GetComponents<ILocalizationParamsManager>();
            translation = Regex.Replace(translation, @"\{\[(.*?)\]\}", m =>
                managers.Select(p => p.GetParameterValue(m.Groups[1].Value)).FirstOrDefault(v => v != null) ?? m.Value);
        }

        /// <summary>While on, the current culture follows the current language (number formats etc.).</summary>
        public static void EnableChangingCultureInfo(bool bEnable)
        {
            changeCultureInfo = bEnable;
            setupCulture();
        }

        static void setupCulture()
        {
            if (!changeCultureInfo || currentLanguage == null)
                return;
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo(CurrentLanguageCode);
        }
    }
}
