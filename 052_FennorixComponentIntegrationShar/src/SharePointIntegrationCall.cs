/*
 * Abstract base for a code-generating operation on one SharePoint content type class. Derived
 * calls fill `SharePointArguments` in `LoadArguments`, which runs the first time `Arguments` is
 * read, and supply `MemberName`, `GenerateCode` and `Clone`. Two static helpers turn names into
 * string-literal content and identifier suffixes.
 */
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.ComponentIntegration.Interfaces;
using Qframework.BusinessLayer.Types;
using Qframework.Common;
using System;
using System.Collections.Generic;

namespace Fennorix.ComponentIntegration.SharePointIntegration
{
    public abstract class SharePointIntegrationCall : IIntegrationCall
    {
        public SharePointIntegrationClass SharePointClass { get; set; }

        public List<SharePointIntegrationArgument> SharePointArguments { get; set; }

        /// <summary>
        /// Each read returns a new interface-typed list over the same argument objects, so adding
        /// to it does not change `SharePointArguments`. `LoadArguments` must assign a non-null
        /// list, or `ConvertAll` throws.
        /// </summary>
        public List<IIntegrationArgument> Arguments
        {
            get
            {
                if (SharePointArguments == null)
                    LoadArguments();

                return SharePointArguments.ConvertAll(arg => arg as IIntegrationArgument);
            }
        }

        public abstract string MemberName { get; }

        public IIntegrationClass ComponentClass { get { return SharePointClass; } }

        public SharePointComponentBase SharePointComponent { get { return SharePointClass.SharePointComponent; } }

        public abstract string GenerateCode();

        public abstract IIntegrationCall Clone();

        protected SharePointIntegrationCall(SharePointIntegrationClass sharePointClass)
        {
            SharePointClass = sharePointClass;
        }

        protected abstract void LoadArguments();

        /// <summary>
        /// Backslashes are doubled before quotes are escaped. In the other order, the backslash
        /// added in front of each quote would be doubled as well. Example: `a"b\c` becomes
        /// `a\"b\\c`.
        /// </summary>
        public static string EscapeForStringConstant(string value)
        {
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        /// <summary>
        /// Applies the same dot-then-space replacement to underscores as the component name, so
        /// "A.B C" becomes "A_B_C".
        /// </summary>
        public static string GetCodeFriendlyName(string value)
        {
            return value.Replace(".", " ").Replace(" ", "_");
        }
    }
}
