/*
 * Returns the localized strings for one culture by passing the culture straight to the
 * localization service and handing back that service's task as is, with no mapping or message
 * wrapping.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.Task.Angular.Site.ApplicationContracts.Localization;
using Fennorix.Task.Angular.Site.Domain.Localization;

namespace Fennorix.Task.Angular.Site.Application.Localization
{
    public class LocalizationAppService : ILocalizationAppService
    {
        private readonly ILocalizationService _localizationService;

        public LocalizationAppService(ILocalizationService localizationService)
        {
            _localizationService = localizationService;
        }

        public Task<Dictionary<string, string>> GetLocalizationsByCulture(string culture)
        {
            return _localizationService.GetLocalizationsByCulture(culture);
        }
    }
}
