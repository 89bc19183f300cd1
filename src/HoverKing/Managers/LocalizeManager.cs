using System.Collections.Generic;
using System.IO;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.Models;
using UnityEngine;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// Localised texts by key. Each supported language has its own table,
    /// GameAssets/Localizations/&lt;language&gt;.json, whose rows give a key (Name) and its text in
    /// that language (the Korean column). All tables load at start, so the language can change
    /// at any time.
    /// </summary>
    public class LocalizeManager : MonoBehaviour
    {
        public class SupportedLanguage
        {
            public ELanguageKind Kind;
            public string LanguageName;
        }

        private static readonly SupportedLanguage[] m_SupportedLanguages = new SupportedLanguage[]
        {
            new SupportedLanguage { Kind = ELanguageKind.English, LanguageName = "English" },
            new SupportedLanguage { Kind = ELanguageKind.Korean, LanguageName = "한국어" },
        };

        private Dictionary<ELanguageKind, Dictionary<string, string>> m_Texts = new Dictionary<ELanguageKind, Dictionary<string, string>>();

        /// <summary>
        /// True once the table of every supported language is in.
        /// </summary>
        public bool IsLoaded { get; private set; }

        public IEnumerable<SupportedLanguage> GetSupportedLanguages()
        {
            return m_SupportedLanguages;
        }

        private void Start()
        {
            foreach (SupportedLanguage language in m_SupportedLanguages)
            {
                ELanguageKind kind = language.Kind;
                this.LoadTextFromStreamingAssets(Path.Combine(GameAssetsManager.SubFolder, "Localizations"), kind + ".json", (string text) =>
                {
                    Dictionary<string, string> texts = new Dictionary<string, string>();
                    foreach (LocalizationItem item in JsonUtility.FromJson<GameAssetJsonData<LocalizationItem>>(text).Data)
                    {
                        texts[item.Name] = item.Korean;
                    }

                    m_Texts[kind] = texts;
                    IsLoaded = m_SupportedLanguages.Length == m_Texts.Count;
                });
            }
        }

        /// <summary>
        /// The text of the key in the language of the game options, or in this object's language
        /// when the options name none that is loaded. A key with no text is returned as it is, so
        /// plain messages pass through unchanged.
        /// </summary>
        public string Find(string name)
        {
            ELanguageKind kind = GameManager.Instance?.GameOptions?.LanguageKind ?? GameAssetsManager.Instance.LanguageKind;
            Dictionary<string, string> texts;
            string text;
            if (null != name && (m_Texts.TryGetValue(kind, out texts) || m_Texts.TryGetValue(GameAssetsManager.Instance.LanguageKind, out texts)) && texts.TryGetValue(name, out text))
            {
                return text;
            }

            return name;
        }
    }
}
