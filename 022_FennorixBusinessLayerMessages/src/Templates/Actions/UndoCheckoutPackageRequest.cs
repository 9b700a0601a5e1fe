/*
 * Session-bound request that names one package by id and carries nothing else.
 */
using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class UndoCheckoutPackageRequest : BaseRequestWithSession
    {
        public Guid PackageId { get; set; }
    }
}
