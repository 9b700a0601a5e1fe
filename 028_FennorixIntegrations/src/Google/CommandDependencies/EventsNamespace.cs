// IGoogleClient and UpdateEventHandler name this namespace in their usings; the event responses
// stand in Fennorix.Integrations.Google.Calendar.Events, so it is declared empty.
namespace Fennorix.Integrations.Google.CommandDependencies.Events { }
