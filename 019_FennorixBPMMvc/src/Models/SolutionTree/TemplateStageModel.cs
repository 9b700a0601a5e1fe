/*
 * Plain data holders for a template stage. TemplateStageModel carries the stage's identity,
 * container, text and two TimeInfo limits, and for each limit a list of TemplateStageToModel
 * entries. Each entry is one combination of template, stage and role ids.
 */
using Fennorix.Steps.Configuration;
using System;
using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    public partial class TemplateStageModel
    {
        /// <summary>
        /// Fixed id shared by every instance; because it is static readonly it is set once per type
        /// and cannot be reassigned.
        /// </summary>
        public static readonly Guid EndCurrentStageId = new Guid("{00000000-eeee-ffff-1001-1e2e30002342}");

        private Guid id;
        public Guid Id { get => id; set => id = value; }

        private Guid containerId;
        public Guid ContainerId { get => containerId; set => containerId = value; }

        private string name;
        public string Name { get => name; set => name = value; }

        private string description;
        public string Description { get => description; set => description = value; }

        private TimeInfo expectedTime;
        public TimeInfo ExpectedTime { get => expectedTime; set => expectedTime = value; }

        private TimeInfo maximumTime;
        public TimeInfo MaximumTime { get => maximumTime; set => maximumTime = value; }

        /// <summary>
        /// Starts as an empty list, so a new model never returns null here, but the public setter
        /// can still put null in.
        /// </summary>
        private List<TemplateStageToModel> expectedTimeTos = new List<TemplateStageToModel>();
        public List<TemplateStageToModel> ExpectedTimeTos { get => expectedTimeTos; set => expectedTimeTos = value; }

        private List<TemplateStageToModel> maximumTimeTos = new List<TemplateStageToModel>();
        public List<TemplateStageToModel> MaximumTimeTos { get => maximumTimeTos; set => maximumTimeTos = value; }

        private bool isReadOnly;
        public bool IsReadOnly { get => isReadOnly; set => isReadOnly = value; }

    }

    /// <summary>
    /// Holds three ids; an all-empty Guid stays in any field that is left unset.
    /// </summary>
    public class TemplateStageToModel
    {
        private Guid templateId;
        public Guid TemplateId { get => templateId; set => templateId = value; }

        private Guid stageId;
        public Guid StageId { get => stageId; set => stageId = value; }

        private Guid roleId;
        public Guid RoleId { get => roleId; set => roleId = value; }
    }
}
