using System;

namespace Welsato.Steps.Configuration
{
    /// <summary>
    /// What a procedure data mapping maps: a fixed datum of the dossier or actuation, or an
    /// interaction datum (by its procedure data id).
    /// </summary>
    [Serializable]
    public enum DataMappingType
    {
        Name,
        Description,
        IsUrgent,
        SendsEmail,
        SendsSms,
        CitizenName,
        CitizenEmail,
        CitizenPhoneNumber,
        CitizenId,
        DossierInteraction,
        ActuationName,
        ActuationDescription,
        Interaction
    }
}
