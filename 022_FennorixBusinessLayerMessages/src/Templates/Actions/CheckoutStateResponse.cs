/*
 * Describes checkout state: who checked out and when, a compatibility flag, the status, and the
 * last modifier and modification time.
 */
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.Common;
using System;


namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class CheckoutStateResponse
    {        
        public SimpleUserMessage CheckoutBy { get; set; }

        public DateTime? CheckoutDate { get; set; }

        public bool IsCheckoutCompatible { get; set; }

        public CheckoutStatus CheckoutStatus { get; set; }

        public SimpleUserMessage ModifiedBy { get; set; }

        /// <summary>
        /// Non-nullable, so when unset it reads as DateTime.MinValue, unlike the nullable
        /// CheckoutDate.
        /// </summary>
        public DateTime TimeLastModified { get; set; }
    }
}
