using System.Linq;
using Fennorix.Application.Bpm.BusinessLayer;
using Xunit;

namespace Fennorix.Models.Tests
{
    public class SolutionTests
    {
        [Fact]
        public void TemplatesOfNestedPackagesComeInTreeOrder()
        {
            var first = new SolutionTemplate();
            var nested = new SolutionTemplate();
            var last = new SolutionTemplate();
            var inner = new SolutionPackage();
            inner.Subitems.Add(nested);
            var package = new SolutionPackage();
            package.Subitems.Add(inner);
            var solution = new Solution();
            solution.PackageList.Add(first);
            solution.PackageList.Add(package);
            solution.PackageList.Add(last);

            // Packages are walked depth first and yield only their templates, in the order they
            // were added.
            Assert.Equal(new[] { first, nested, last }, solution.GetTemplateEnumerator().ToArray());
        }
    }
}
