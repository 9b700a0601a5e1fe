/*
 * Carries a package id and a form id, plus the new name for that form.
 */
using Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared;

using System;

namespace Fennorix.BusinessLayer.Messages.Forms.Dtos.Input
{
    public class RenameFormInputDto
    {
        public Guid PackageId { get; set; }
        public Guid FormId { get; set; }
        public string Name { get; set; }

    }
}
