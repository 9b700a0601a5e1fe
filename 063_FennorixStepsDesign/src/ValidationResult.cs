using System.Collections.Generic;
using Fennorix.Windows.Controls.GraphDesign;

namespace Fennorix.Steps.Design
{
    /// <summary>The errors found on one shape, or on the graph as a whole when it has no source.</summary>
    public class ValidationResult
    {
        private readonly List<string> _errors = new List<string>();

        public ValidationResult(Shape source)
        {
            Source = source;
        }

        public ValidationResult(string error)
        {
            _errors.Add(error);
        }

        public Shape Source { get; }

        public bool IsValid => _errors.Count == 0;

        public void AddError(string error)
        {
            _errors.Add(error);
        }

        public List<string> GetErrors()
        {
            return new List<string>(_errors);
        }
    }
}
