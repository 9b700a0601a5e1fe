/*
 * Lists the kinds of tab the site distinguishes, from bots and forms to worklets and temporary
 * graphs.
 */
namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs
{
    public enum TabType
    {
        Bot,
        CustomForm,
        Data,
        Domain,
        Event,
        Graph,
        Integration,
        Parameter,
        Role,
        Stage,
        Validation,
        Worklet,
        TempGraph
    }
}
