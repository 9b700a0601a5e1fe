// A namespace that a using directive of IUserDataAdapter names and that holds no type; the
// declaration only lets that directive resolve.
namespace Fennorix.BusinessLayer.Organization.OfficeDays { }
