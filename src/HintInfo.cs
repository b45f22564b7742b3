/*
 * Holds one hint read by XmlSerializer: its text, the player level it belongs to, and the skin
 * group and name of its icon, each mapped from an XML attribute.
 */
using System;
using System.Xml.Serialization;

[Serializable, XmlRootAttribute("items")]
public class HintInfo
{
    [XmlAttribute("text")]
    public string Text
    {
        get;
        set;
    }

    [XmlAttribute("level")]
    public int Level
    {
        get;
        set;
    }

    [XmlAttribute("picture_group")]
    public string PictureGroup
    {
        get;
        set;
    }

    [XmlAttribute("picture_name")]
    public string PictureName
    {
        get;
        set;
    }
}
