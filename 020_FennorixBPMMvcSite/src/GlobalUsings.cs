// The panels name ItemScope of Qframework.Common, which some of them do not import; an alias here would clash
// with the panels that alias it themselves.
global using Qframework.Common;
