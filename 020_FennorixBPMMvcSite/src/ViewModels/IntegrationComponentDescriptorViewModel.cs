using System;
using Fennorix.BusinessLayer.Models;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    /// <summary>
    /// An integration component as the designer's pickers list it.
    /// </summary>
    public class IntegrationComponentDescriptorViewModel
    {
        /// <summary>
        /// Lets binders and deserializers create it empty and then fill Id and FriendlyName.
        /// </summary>
        public IntegrationComponentDescriptorViewModel()
        {
        }

        /// <summary>
        /// Copies only Id and FriendlyName; model must not be null.
        /// </summary>
        public IntegrationComponentDescriptorViewModel(IntegrationComponentDescriptorModel model)
        {
            Id = model.Id;
            FriendlyName = model.FriendlyName;
        }

        public Guid Id { get; set; }

        public string FriendlyName { get; set; }

        /// <summary>
        /// Mirrors FriendlyName and has no storage of its own.
        /// </summary>
        public string DisplayName => FriendlyName;
    }
}
