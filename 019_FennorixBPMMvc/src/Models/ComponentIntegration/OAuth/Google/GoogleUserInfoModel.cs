/*
 * Holds a Google user's id, name, email and picture, and is marked serializable.
 */
using System;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration.OAuth.Google
{
    [Serializable]
    public class GoogleUserInfoModel
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string Picture { get; set; }
    }
}
