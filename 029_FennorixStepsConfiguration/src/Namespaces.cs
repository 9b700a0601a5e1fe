// A namespace that using directives of this assembly's files name but whose types none of them
// uses; the declaration only lets those directives resolve.
namespace Fennorix.BusinessLayer.Messages.Steps { }
