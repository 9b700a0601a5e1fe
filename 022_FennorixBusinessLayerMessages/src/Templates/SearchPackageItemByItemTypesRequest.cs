using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Interfaces;
using System;
using Fennorix.Common;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// Request para obtener la lista de items por tipo que pertenece a un paquete (Cabecera - Linea - Roles - Alcance - Workflow)
    /// </summary>
    [Serializable]
    public class SearchPackageItemByItemTypesRequest : BaseRequestWithSession, IPackageRequest
    {
        /// <summary>
        /// Nombre del item a buscar (usa like)
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// Listado de tipos de items a buscar
        /// </summary>
        public List<TemplateItemType> ItemTypes { get; set; }
        /// <summary>
        /// Ubicación de búsqueda del item
        /// </summary>
        public SearchPackageItemLocation Location { get; set; }
        /// <summary>
        /// Id del paquete al que pertenece el item a buscar (requerido si el Location vale Package)
        /// </summary>
        public Guid PackageId { get; set; }
        /// <summary>
        /// Correlativo del paquete al que pertenece el item a buscar (requerido si el Location vale Code)
        /// </summary>
        public Int64 PackageCorrelativeId { get; set; }
    }
}
