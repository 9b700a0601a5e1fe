namespace Fennorix.Windows.Controls.GraphDesign
{
    /// <summary>A BPMN lane: a named band of the process, horizontal or vertical.</summary>
    public class Lane
    {
        public Lane(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsHorizontal { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }
}
