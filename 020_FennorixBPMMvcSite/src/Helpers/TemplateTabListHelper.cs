/*
 * Maps each tab type to a localized list title and to a description that depends on the package
 * context: package, template or version. GetDescription builds the description table for the tab
 * type and looks up the context in it, returning an empty string when the context has no entry.
 * Stage only has a Template entry, so a Stage tab in a Package or Version context gets an empty
 * description. Both lookups throw NotImplementedException for any tab type they do not list, so a
 * new TabType value must be added to both switches.
 */
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using System;
using System.Collections.Generic;
using static Fennorix.BPM.Mvc.Site.ViewModels.Tabs.TabType;

namespace Fennorix.BPM.Mvc.Site.Helpers
{
    public static class TemplateTabListHelper
    {
        #region Methods

        /// <summary>
        /// Provides the proper title text for each tab type.
        /// </summary>
        /// <param name="tabType">The tab type to get the title for</param>
        public static string GetTitle(ViewModels.Tabs.TabType tabType)
        {
            // Every tab type handled here also needs a case in DescriptionsForTabType. Otherwise
            // GetTitle succeeds while GetDescription throws.
            switch (tabType)
            {
                case Bot:
                    return Resources.Bots;
                case CustomForm:
                    return Resources.CustomForms;
                case ViewModels.Tabs.TabType.Domain:
                    return Resources.Domains;
                case Data:
                    return Resources.Data;
                case Event:
                    return Resources.EventHandlers;
                case Integration:
                    return Resources.Integrations;
                case Parameter:
                    return Resources.ApplicationParameters;
                case Role:
                    return Resources.Roles;
                case Validation:
                    return Resources.Validations;
                case Worklet:
                    return Resources.Worklets;
                case Stage:
                    return Resources.Stages;
                default:
                    // Reached for any TabType value without a case above. The exception is not
                    // caught here, so it reaches the caller.
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Provides the proper descriptions for tab of type <paramref name="tabType"/> depending on if
        /// the tab is used in the context of a <paramref name="packageType"/>.
        /// </summary>
        /// <param name="tabType">The tab type to get the description for</param>
        public static string GetDescription(ViewModels.Tabs.TabType tabType, PackageType packageType)
        {
            // A new dictionary is built on every call. TryGetValue picks the entry for
            // packageType. For example, (Bot, Template) gives Resources.TemplateBots.
            if (DescriptionsForTabType(tabType).TryGetValue(packageType, out string description))
            {
                return description;
            }
            else
            {
                // An empty string, not null, means no description exists for this combination. For
                // example, (Stage, Package) lands here, so callers can assign the result without a
                // null check.
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns one entry per package context the tab type supports. Each call creates a fresh
        /// dictionary, so callers may read it but nothing is shared between calls.
        /// </summary>
        private static Dictionary<PackageType, string> DescriptionsForTabType(ViewModels.Tabs.TabType tabType)
        {
            switch (tabType)
            {
                case Bot:
                    // Most tab types list all three contexts, and their resources follow the
                    // pattern Package, Template, Version plus the tab's name.
                    return new Dictionary<PackageType, string>
                    {
                        { PackageType.Package, Resources.PackageBots },
                        { PackageType.Template, Resources.TemplateBots },
                        { PackageType.Version, Resources.VersionBots }
                    };
                case CustomForm:
                    return new Dictionary<PackageType, string>
                    {
                        { PackageType.Package, Resources.PackageCustomForms },
                        { PackageType.Template, Resources.TemplateCustomForms },
                        { PackageType.Version, Resources.VersionCustomForms }
                    };
                case ViewModels.Tabs.TabType.Domain:
                    return new Dictionary<PackageType, string>
                    {
                        { PackageType.Package, Resources.PackageDataDomains },
                        { PackageType.Template, Resources.TemplateDataDomains },
                        { PackageType.Version, Resources.VersionDataDomains }
                    };
                case Data:
                    return new Dictionary<PackageType, string>
                    {
                        { PackageType.Package, Resources.PackageData },
                        { PackageType.Template, Resources.TemplateData },
                        { PackageType.Version, Resources.VersionData }
                    };
                case Event:
                    return new Dictionary<PackageType, string>
                    {
                        { PackageType.Package, Resources.PackageEventHandlers },
                        { PackageType.Template, Resources.TemplateEventHandlers },
                        { PackageType.Version, Resources.VersionEventHandlers }
                    };
                case Integration:
                    return new Dictionary<PackageType, string>
                    {
                        { PackageType.Package, Resources.PackageIntegrations },
                        { PackageType.Template, Resources.TemplateIntegrations },
                        { PackageType.Version, Resources.VersionIntegrations }
                    };
                case Parameter:
                    return new Dictionary<PackageType, string>
                    {
                        { PackageType.Package, Resources.PackageApplicationParameters },
                        { PackageType.Template, Resources.TemplateApplicationParameters },
                        { PackageType.Version, Resources.VersionApplicationParameters }
                    };
                case Role:
                    return new Dictionary<PackageType, string>
                    {
                        { PackageType.Package, Resources.PackageRoles },
                        { PackageType.Template, Resources.TemplateRoles },
                        { PackageType.Version, Resources.VersionRoles }
                    };
                case Validation:
                    return new Dictionary<PackageType, string>
                    {
                        { PackageType.Package, Resources.PackageValidations },
                        { PackageType.Template, Resources.TemplateValidations },
                        { PackageType.Version, Resources.VersionValidations }
                    };
                case Worklet:
                    return new Dictionary<PackageType, string>
                    {
                        { PackageType.Package, Resources.PackageWorklets },
                        { PackageType.Template, Resources.TemplateWorklets },
                        { PackageType.Version, Resources.VersionWorklets }
                    };
                // Stage is the only tab type with a single context. GetDescription therefore
                // returns an empty string for Stage with Package or Version.
                case Stage:
                    return new Dictionary<PackageType, string>
                    {
                        { PackageType.Template, Resources.TemplateStages }
                    };
                default:
                    // Uses the same fallback as GetTitle, so an unlisted tab type fails in both
                    // methods in the same way.
                    throw new NotImplementedException();
            }
        }

        #endregion
    }
}
