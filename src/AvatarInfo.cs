/*
 * An ItemInfo for avatars that adds prefab, head and skin names read from XML attributes.
 */
using UnityEngine;
using System.Xml.Serialization;

public class AvatarInfo : ItemInfo
{
    [XmlAttribute("prefab")]
    public string Prefab { get; set; }

    [XmlAttribute("head")]
    public string Head { get; set; }

    [XmlAttribute("skin")]
    public string Skin { get; set; }
}
