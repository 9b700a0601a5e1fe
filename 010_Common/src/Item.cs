/*
 * Key and display text for one entry of a list-type property.
 */
using System;

[Serializable]
public class Item {
    public string Key { get; set; }
    public string Text { get; set; }
}
