using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Web.Mvc;
using Fennorix.GARVAVIK.Mvc.Binders;
using Qframework.Common.Exceptions;
using Qframework.Web.Mvc.Attributes;
using Xunit;

namespace Qframework.Web.Tests
{
    public class DateBinderTests
    {
        private class Search
        {
            [UTCDate]
            public DateTime From { get; set; }

            [UserPreferenceDateAttribute]
            public DateTime To { get; set; }

            public DateTime Created { get; set; }
        }

        /// <summary>
        /// With a container type the metadata is for that property, so its attribute reaches the
        /// binder. Without one the binder sees a bare DateTime. Values are read under the invariant
        /// culture.
        /// </summary>
        private static object Bind(IModelBinder binder, string property, string value, Type containerType = null)
        {
            var context = new ModelBindingContext
            {
                ModelName = property,
                ValueProvider = new NameValueCollectionValueProvider(new NameValueCollection { { property, value } }, CultureInfo.InvariantCulture),
                ModelMetadata = containerType == null
                    ? ModelMetadataProviders.Current.GetMetadataForType(null, typeof(DateTime))
                    : ModelMetadataProviders.Current.GetMetadataForProperty(null, containerType, property)
            };
            return binder.BindModel(new ControllerContext(), context);
        }

        [Fact]
        public void MarkedDatesAreTakenAsUtcOrConvertedFromTheUsersZone()
        {
            WebHost.Run(typeof(DateBinderTests), nameof(BindMarkedDates));
        }

        public static void BindMarkedDates()
        {
            // One binder instance serves all four bindings, so any behaviour that differs must
            // come from the property metadata.
            var binder = new DateTimeBinder();
            var clock = new DateTime(2024, 3, 10, 8, 30, 0);

            var from = (DateTime)Bind(binder, "From", "2024-03-10 08:30:00", typeof(Search));
            var to = (DateTime)Bind(binder, "To", "2024-03-10 08:30:00", typeof(Search));
            var created = (DateTime)Bind(binder, "Created", "2024-03-10 08:30:00", typeof(Search));
            // This has no container and no attribute. Under the invariant culture "03/10/2024"
            // reads month first, as 10 March 2024.
            var alone = (DateTime)Bind(binder, "date", "03/10/2024 08:30:00");

            Assert.Equal(clock, from);
            Assert.Equal(DateTimeKind.Utc, from.Kind);
            // Personalization is off in the tests' configuration, so the user's zone is the server's.
            Assert.Equal(TimeZoneInfo.ConvertTimeToUtc(clock, TimeZoneInfo.Local), to);
            Assert.Equal(DateTimeKind.Utc, to.Kind);
            Assert.Equal(clock, created);
            // Without an attribute the value is neither converted nor given a kind.
            Assert.Equal(DateTimeKind.Unspecified, created.Kind);
            Assert.Equal(clock, alone);
        }

        [Fact]
        public void ListsParseEveryDateOrRejectTheWholeList()
        {
            var binder = new DateTimeListBinder();

            var dates = (List<DateTime>)Bind(binder, "days", "2024-01-31,2024-02-29");

            // 2024 is a leap year, so 29 February must parse.
            Assert.Equal(new[] { new DateTime(2024, 1, 31), new DateTime(2024, 2, 29) }, dates);
            // The trailing comma leaves an empty item. That fails the whole list instead of
            // returning the one good date.
            Assert.Throws<FunctionalException>(() => Bind(binder, "days", "2024-01-31,"));
        }
    }
}
