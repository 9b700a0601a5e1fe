namespace Fennorix.BusinessLayer.Messages.Templates {
    using System;

    public partial class SimplePackageRequestResponse {

        public SimplePackageRequestResponse() {
        }

        /// <summary>
        /// A request for the package with this id.
        /// </summary>
        public SimplePackageRequestResponse(Guid packageId) {
            this.packageId = packageId;
        }
    }
}
