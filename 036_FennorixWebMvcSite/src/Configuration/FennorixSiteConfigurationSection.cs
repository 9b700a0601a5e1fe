/*
 * Defines the site configuration section read from system.web/siteConfiguration. It extends the
 * base site section with a collection of step forms, a collection of default custom forms, a
 * default home page URL and a WebForms site path. Each collection creates its own element type
 * while the configuration is parsed, and keys its elements by one property: Name for custom forms
 * and Id for step forms. GetFennorixConfig returns the registered section. When no section is
 * registered, it returns a new instance whose properties fall back to their declared defaults.
 */
using System;
using System.Configuration;
using System.Xml.Serialization;
using Fennorix.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Site.Configuration
{
    public class CustomFormsCollection : ConfigurationElementCollection
    {
        public CustomFormModel this[int index]
        {
            get
            {
                return BaseGet(index) as CustomFormModel;
            }
            set
            {
                // Any element already at the index is removed first, so the new one takes its
                // place instead of shifting the others.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        /// <summary>
        /// Hides the base string indexer so lookups return CustomFormModel, found by the key that
        /// GetElementKey produces.
        /// </summary>
        public new CustomFormModel this[string key]
        {
            get { return (CustomFormModel)BaseGet(key); }
            set
            {
                if (BaseGet(key) != null)
                {
                    // An existing element with the same key is removed before BaseAdd adds the
                    // replacement.
                    BaseRemoveAt(BaseIndexOf(BaseGet(key)));
                }
                BaseAdd(value);
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new CustomFormModel();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // The form's Name is the key used by the string indexer and by key lookups.
            return ((CustomFormModel)element).Name;
        }
    }

    public class FennorixSiteConfigurationSection : Fennorix.Mvc.Configuration.SiteConfigurationSection
    {
        /// <summary>
        /// Get a reference to the current configuration file
        /// </summary>
        /// <returns></returns>
        public static FennorixSiteConfigurationSection GetFennorixConfig()
        {
            // The ?? fallback means callers never receive null, even when the section is absent
            // from configuration.
            return (FennorixSiteConfigurationSection)ConfigurationManager.GetSection("system.web/siteConfiguration") ?? new FennorixSiteConfigurationSection();
        }

        /// <summary>
        /// Get the StepFormsCollection element for the current FennorixSiteConfigurationSection 
        /// </summary>
        [ConfigurationProperty("stepForms")]
        [ConfigurationCollection(typeof(StepFormsCollection), AddItemName = "stepForm")]
        public StepFormsCollection StepForms
        {
            get
            {
                return this["stepForms"] as StepFormsCollection;
            }
        }

        [ConfigurationProperty("defaultCustomForms")]
        [ConfigurationCollection(typeof(CustomFormsCollection))]
        public CustomFormsCollection DefaultCustomForms
        {
            // No AddItemName is given, so child elements use the collection's default add element
            // name.
            get { return (CustomFormsCollection)this["defaultCustomForms"]; }
            set { this["defaultCustomForms"] = value; }
        }

        /// <summary>
        /// BusinessLayer URI. Default is full url to the dashboard page: "~/Dashboard/Display"
        /// </summary>
        [ConfigurationProperty("defaultHomePageUrl", DefaultValue = "~/Dashboard/Display?dashboardId=00000000-0000-0000-0000-000000000001&isPersonal=False")]
        public string DefaultHomepageUrl
        {
            // When the attribute is absent, the declared default dashboard URL is returned.
            get { return this["defaultHomePageUrl"] as string; }
            set { this["defaultHomePageUrl"] = value; }
        }

        /// <summary>
        /// URL to the Fennorix WebForms Site.
        /// </summary>
        [ConfigurationProperty("webFormsSite", DefaultValue = "/FennorixWebSite")]
        public string WebFormsSite
        {
            // Defaults to /FennorixWebSite when the attribute is not set.
            get { return this["webFormsSite"] as string; }
            set { this["webFormsSite"] = value; }
        }
    }

    public class StepFormsCollection : ConfigurationElementCollection
    {
        public StepForm this[int index]
        {
            get
            {
                // The as cast yields null instead of throwing if the stored element is not a
                // StepForm.
                return BaseGet(index) as StepForm;
            }
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        public new StepForm this[string key]
        {
            get { return (StepForm)BaseGet(key); }
            set
            {
                if (BaseGet(key) != null)
                {
                    BaseRemoveAt(BaseIndexOf(BaseGet(key)));
                }
                BaseAdd(value);
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new StepForm();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Step forms are keyed by their Id.
            return ((StepForm)element).Id;
        }
    }

    /// <summary>
    /// Describes one stepForm element. The id and all three URLs are required attributes, so
    /// leaving one out makes loading the configuration fail.
    /// </summary>
    public class StepForm : ConfigurationElement
    {
        /// <summary>
        /// The step id
        /// </summary>
        [ConfigurationProperty("id", IsRequired = true)]
        public Guid Id
        {
            get { return (Guid)this["id"]; }
            set { this["id"] = value; }
        }

        /// <summary>
        /// Web site url to the flow form
        /// </summary>
        [ConfigurationProperty("urlFlow", IsRequired = true)]
        public string UrlFlow
        {
            get { return (string)this["urlFlow"]; }
            set { this["urlFlow"] = value; }
        }

        /// <summary>
        /// Web site url to the template form
        /// </summary>
        [ConfigurationProperty("urlTemplate", IsRequired = true)]
        public string UrlTemplate
        {
            get { return (string)this["urlTemplate"]; }
            set { this["urlTemplate"] = value; }
        }

        /// <summary>
        /// Web site url to the details form
        /// </summary>
        [ConfigurationProperty("urlDetails", IsRequired = true)]
        public string UrlDetails
        {
            get { return (string)this["urlDetails"]; }
            set { this["urlDetails"] = value; }
        }
    }
}
