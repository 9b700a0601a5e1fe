/*
 * Holds a category as an id and display text, either given directly or taken from a group flow
 * element, which is then kept in Group.
 */
using Fennorix.Export.Messages.Templates;
using Fennorix.Steps.Design;

namespace Fennorix.Bpmn.Utils
{
    internal class Category
    {
        public FlowElement Group{ get; set; }
        public string Id { get; set; }
        public string Value { get; set; }
        public Category(string id, string value)
        { 
            Id = id;
            Value = value; 
        }
        /// <summary>
        /// Throws NullReferenceException if group or its ExportMessage is null.
        /// </summary>
        public Category(FlowElement group)
        {
            Group = group;
            Id = group.CategoryId;
            Value = group.ExportMessage.Description; 
        }
    }
}
