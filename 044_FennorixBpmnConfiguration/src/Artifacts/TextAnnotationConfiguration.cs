/*
 * Configuration for a text annotation shape, holding only its text on top of StepConfigBase.
 */
using System;
using Fennorix.Steps.Configuration;

namespace Fennorix.Bpmn.Configuration.Artifacts
{
    [Serializable]
    public class TextAnnotationConfiguration : StepConfigBase
    {
        public string Text { get; set; }
    }
}
