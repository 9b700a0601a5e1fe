using System;
using System.Collections.Generic;

namespace Fennorix.Form.Dtos.Output
{
    public class PagedActionResultDto<T> : ActionResultDto
    {
        public List<T> Items { get; set; } = new List<T>();
        public int TotalCount { get; set; }
    }
}
