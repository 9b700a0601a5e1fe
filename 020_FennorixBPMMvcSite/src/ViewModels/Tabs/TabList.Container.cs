namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs
{
    public abstract partial class TabList
    {
        /// <summary>
        /// A list tab of a container whose package model is not loaded.
        /// </summary>
        protected TabList(System.Guid containerId, bool isReadonly) : this(containerId, isReadonly, null)
        {
        }
    }
}
