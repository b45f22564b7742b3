/*
 * An ItemInfo for gear that adds prefab and skin names read from XML attributes.
 */
using UnityEngine;
using System.Xml.Serialization;

public class GearInfo : ItemInfo
{
    [XmlAttribute("prefab")]
    public string Prefab { get; set; }

    [XmlAttribute("skin")]
    public string Skin { get; set; }
}
