using System;
using System.Collections.Generic;

namespace Welsato.Steps.Configuration
{
    /// <summary>
    /// Maps a datum of a dossier (by its kind, or by its procedure data id) to a flow data item.
    /// </summary>
    [Serializable]
    public class ProcedureTemplateDataMapping
    {
        public DataMappingType ProcedureDataMappingType { get; set; }

        public Guid ProcedureContainerDataId { get; set; }

        public Guid ProcedureDataId { get; set; }

        public Guid TemplateDataId { get; set; }
    }
}
