using System;
using System.Collections.Generic;

namespace Fennorix.Form.Dtos.Input
{
    public class RenameFormInputDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
