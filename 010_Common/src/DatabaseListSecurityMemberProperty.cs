/*
 * Security member property that also carries its allowed key/text item list.
 */
using System;

[Serializable]
public class DatabaseListSecurityMemberProperty : DatabaseSecurityMemberProperty {
    public Item[] Items { get; set; }
}
