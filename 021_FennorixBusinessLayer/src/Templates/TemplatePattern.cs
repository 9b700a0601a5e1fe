using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Fennorix.BusinessLayer.Properties;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Templates
{
    /// <summary>
    /// Represents a template pattern.
    /// </summary>
    public class TemplatePattern
    {
        #region Constants

        /// <summary>
        /// Regular expression matching localization patterns.
        /// </summary>
        private readonly Regex regex = new Regex(@"\[\[\((.*?)\)\]\]", RegexOptions.Compiled);

        #endregion

        #region Fields

        /// <summary>
        /// Template pattern that uses the template ID.
        /// </summary>
        private Guid id;

        /// <summary>
        /// Template pattern that uses the template name.
        /// </summary>
        private string name;

        /// <summary>
        /// Template pattern that uses the is BPMN.
        /// </summary>
        private bool isBpmn;

        /// <summary>
        /// Template pattern that uses the is version.
        /// </summary>
        private bool isVersion;

        /// <summary>
        /// Template pattern that uses the category.
        /// </summary>
        private TemplatePatternCategory? category;

        /// <summary>
        /// Template pattern that uses the visibility order.
        /// </summary>
        private int? visibilityOrder;

        /// <summary>
        /// Template pattern that uses the default language.
        /// </summary>
        private string defaultLanguage;

        /// <summary>
        /// Template pattern that uses the localized XML name.
        /// </summary>
        private Dictionary<string, string> localizedName = new Dictionary<string, string>();

        /// <summary>
        /// Template pattern that uses the localized XML description.
        /// </summary>
        private Dictionary<string, string> localizedDescription = new Dictionary<string, string>();

        /// <summary>
        /// Template pattern that uses the localized XML texts.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> localizedTexts = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Template pattern that uses the XML file content.
        /// </summary>
        private string patternXml;

        #endregion

        #region Constructors and destructor

        /// <summary>
        /// Initializes new template pattern instance.
        /// </summary>
        public TemplatePattern() { }

        #endregion

        #region Properties

        /// <summary>
        /// Template pattern ID.
        /// </summary>
        public Guid Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Name of the template pattern.
        /// </summary>    
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Template pattern is BPMN value.
        /// </summary>
        public bool IsBpmn
        {
            get
            {
                return isBpmn;
            }
            set
            {
                isBpmn = value;
            }
        }

        /// <summary>
        /// Template pattern is version value.
        /// </summary>
        public bool IsVersion
        {
            get
            {
                return isVersion;
            }
            set
            {
                isVersion = value;
            }
        }

        /// <summary>
        /// The categories a template can belong to.
        /// </summary>
        public TemplatePatternCategory? Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
            }
        }

        /// <summary>
        /// Order of visibility of the template pattern.
        /// </summary>
        public int? VisibilityOrder
        {
            get
            {
                return visibilityOrder;
            }
            set
            {
                visibilityOrder = value;
            }
        }

        /// <summary>
        /// Name of the default language for template pattern.
        /// </summary>   
        public string DefaultLanguage
        {
            get
            {
                return defaultLanguage;
            }
            set
            {
                defaultLanguage = value;
            }
        }

        /// <summary>
        /// Localized XML definition - name.
        /// </summary>
        public Dictionary<string, string> LocalizedName
        {
            get
            {
                return localizedName;
            }
            set
            {
                localizedName = value;
            }
        }

        /// <summary>
        /// Localized XML definition - description.
        /// </summary>
        public Dictionary<string, string> LocalizedDescription
        {
            get
            {
                return localizedDescription;
            }
            set
            {
                localizedDescription = value;
            }
        }

        /// <summary>
        /// Localized XML definition - texts.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> LocalizedTexts
        {
            get
            {
                return localizedTexts;
            }
            set
            {
                localizedTexts = value;
            }
        }

        /// <summary>
        /// Template Pattern's XML definition.
        /// </summary>
        public string PatternXml
        {
            get
            {
                return patternXml;
            }
            set
            {
                patternXml = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets localized name by specified language
        /// if no localization is found, default localization is returned.
        /// </summary>
        /// <param name="language">Language</param>
        public string GetLocalizedName(string language)
        {
            // Falls back to DefaultLanguage as described in GetValue; if neither language has an
            // entry, this throws.
            return GetValue<string>(LocalizedName, language);
        }

        /// <summary>
        /// Gets localized description by specified language
        /// if no localization is found, default localization is returned.
        /// </summary>
        /// <param name="language">Language</param>
        public string GetLocalizedDescription(string language)
        {
            return GetValue<string>(LocalizedDescription, language);
        }

        /// <summary>
        /// Gets localized XML by specified language
        /// if no localization is found, default XML is returned.
        /// </summary>
        /// <param name="language">Language</param>
        public string GetLocalizedXml(string language)
        {
            // if PatterXML is not specified, try to get it from resources
            if (String.IsNullOrEmpty(PatternXml))
            {
                // getting the XML pattern from resources
                return GetDefaultXml(language);
            }
            // A null LocalizedTexts returns the XML with any [[(key)]] placeholders left as they
            // are.
            if (LocalizedTexts == null)
            {
                return PatternXml;
            }

            // localized texts for the specified language
            var texts = GetValue<Dictionary<string, string>>(LocalizedTexts, language);

            // Each [[(key)]] is replaced with the text stored under key. Example:
            // "<a>[[(Title)]]</a>" with Title mapped to "Hi" gives "<a>Hi</a>". A key missing from
            // the texts throws KeyNotFoundException.
            return regex.Replace(PatternXml, m => texts[m.Groups[1].Value]);
        }


        /// <summary>
        /// Gets default XML from resources.
        /// </summary>
        /// <param name="language">Language</param>
        private string GetDefaultXml(string language)
        {
            // The resource name is Name plus a suffix chosen by language. Languages other than
            // Czech and English use the default suffix.
            switch (language)
            {
                case SettingsObject.CZECH_MENU_LANGUAGE:
                    {
                        return Resources.ResourceManager.GetString(Name + Constants.TemplatePatternResourceCsSfx);
                    }
                case SettingsObject.ENGLISH_MENU_LANGUAGE:
                    {
                        return Resources.ResourceManager.GetString(Name + Constants.TemplatePatternResourceEnSfx);
                    }
                default:
                    {
                        // ResourceManager.GetString returns null when no resource has this name,
                        // so callers can receive null.
                        return Resources.ResourceManager.GetString(Name + Constants.TemplatePatternResourceDefaultSfx);
                    }
            }
        }

        /// <summary>
        /// Searches the specified dictionary objects - returns object for specified language,
        /// if not found, return object for default language
        /// </summary>
        private T GetValue<T>(Dictionary<string, T> dictionary, string language)
        {
            // The requested language is tried first, then DefaultLanguage. A null language or a
            // null DefaultLanguage makes the lookup throw ArgumentNullException, and a missing
            // default entry throws KeyNotFoundException.
            return dictionary.ContainsKey(language) ? dictionary[language] : dictionary[DefaultLanguage];
        }

        #endregion
    }
}
