using System;
using System.Collections.Generic;

namespace Fennorix.Form.Dtos.Input
{
    /// <summary>A step of a version being checked in and the data it requires.</summary>
    public class StepRequirementsDto
    {
        public Guid Id { get; set; }
        public List<Guid> RequiredDataIds { get; set; } = new List<Guid>();
    }
}
