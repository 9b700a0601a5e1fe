using System;
using System.Collections.Generic;

namespace Fennorix.Form.Dtos.Input
{
    public class PatchRequestDto
    {
        public List<PatchOperationRequestDto> Operations { get; set; } = new List<PatchOperationRequestDto>();
    }
}
