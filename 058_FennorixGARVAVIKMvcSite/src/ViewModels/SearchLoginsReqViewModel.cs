/*
 * Holds the From and To dates of a login search request; both are plain wrappers over backing
 * fields marked with UserPreferenceDateAttribute.
 */
using Qframework.Web.Mvc.Attributes;
using System;
using System.Linq;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    public class SearchLoginsReqViewModel
    {
        private DateTime from;
        private DateTime to;

        [UserPreferenceDateAttribute]
        public DateTime From
        {
            get { return from; }
            set { from = value; }
        }

        [UserPreferenceDateAttribute]
        public DateTime To
        {
            get { return to; }
            set { to = value; }
        }
    }
}
