// Lets StatisticsDataAdapter2005's using line resolve; the namespace holds no type it uses.
namespace Fennorix.DataLayer.Mapper
{
}
