/*
 * Generic XML root wrapper: an itemslist element holds an items element whose item children
 * deserialize into Items.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[XmlRoot("itemslist")]
[Serializable]
public class ItemsListInfo<T> {
	// ====================================
	// Properties
	// ====================================
	[XmlArray("items")]
	[XmlArrayItem("item")]
    public T[] Items {get; set;}
}
