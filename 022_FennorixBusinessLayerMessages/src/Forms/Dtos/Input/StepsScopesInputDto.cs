/*
 * Input listing the step data for one package.
 */
using Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared;

using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Forms.Dtos.Input
{
    public class StepsScopesInputDto
    {
        public Guid PackageId { get; set; }

        /// <summary>
        /// Starts as an empty list, so adding needs no null check unless the setter assigns null.
        /// </summary>
        public List<StepsDataDto> Steps { get; set; } = new List<StepsDataDto>();
    }
}
