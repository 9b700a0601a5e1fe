// The panels name ItemScope of Qframework.Common, which some of them do not import.
global using ItemScope = Qframework.Common.ItemScope;
