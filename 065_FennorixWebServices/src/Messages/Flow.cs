using System;

namespace Fennorix.Web.Services.Messages
{
    public class Flow
    {
        public Guid Id { get; set; }
        public Int64 CorrelativeId { get; set; }
        public string Name { get; set; }
        public string Description	{ get; set; }
        public string Flag { get; set; }
        public byte Progress { get; set; }

        public Flow()
        {

        }

        public Flow(Guid id, Int64 correlativeId, string name, string description, string flag, byte progress)
        {
            this.Id = id;
            this.CorrelativeId = correlativeId;
            this.Name = name;
            this.Description = description;
            this.Flag = flag;
            this.Progress = progress;
        }
    }
}
