// WhatsAppClient names this namespace in its usings; its constants stand in WhatsAppConstants
// (Fennorix.Integrations.WhatsApp), so it is declared empty.
namespace Fennorix.Integrations.Constants { }
