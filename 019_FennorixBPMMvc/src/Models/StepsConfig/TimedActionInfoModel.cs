using System;
using System.Collections.Generic;
using Fennorix.Common;
using Fennorix.Steps.Configuration;

namespace Fennorix.BPM.Mvc.Models.StepsConfig
{
    /// <summary>
    /// A timed action of a task as its panel edits it: its kind, timer and addressee roles.
    /// </summary>
    public class TimedActionInfoModel
    {
        public Guid Id { get; set; }

        public ActionType ActionClass { get; set; }

        public TimeInfo TimeInfo { get; set; }

        public List<Guid> Addressees { get; set; } = new List<Guid>();
    }
}
