using System;
using System.Collections.Generic;

namespace Fennorix.Form.Dtos.Input
{
    public class PatchOperationRequestDto
    {
        public string Op { get; set; }
        public string Path { get; set; }
        public string Value { get; set; }
    }
}
