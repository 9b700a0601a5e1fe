using System;
using System.Collections.Generic;

namespace Fennorix.Steps.Configuration.Scripting
{
    /// <summary>
    /// A data item of the running flow, as a script sees it: Value is its single value, Values
    /// holds every instance of a multi-valued item.
    /// </summary>
    [Serializable]
    public class Data
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public Type DataType { get; set; }

        public object Value { get; set; }

        public List<DataInstance> Values { get; set; } = new List<DataInstance>();
    }

    /// <summary>
    /// One value of a multi-valued data item.
    /// </summary>
    [Serializable]
    public class DataInstance
    {
        public object Value { get; set; }
    }
}
