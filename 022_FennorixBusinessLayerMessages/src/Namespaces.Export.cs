// ThreadOperationRequest names this namespace but uses none of its types. The export messages (026) refer to this
// assembly's messages, so this assembly does not refer to them; the declaration only lets the directive resolve.
namespace Fennorix.Export.Messages { }
