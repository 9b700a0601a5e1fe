/*
 * Lists integration data types; each member's number follows declaration order, so reordering
 * changes the values.
 */
using System;

namespace Fennorix.Common
{
    public enum IntegrationDataType
    {
        String,
        Decimal,
        Boolean,
        DateTime,
        Guid,
        FullText,
        Time,
        Integer,
        Document,
    }
}
