/*
 * Object kinds, marked as flags, each written to XML under its own name.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Renlevan {
	[Flags]
	public enum MatoObjectType {
		[XmlEnum("Empty")]
		Empty = 0x00,
		[XmlEnum("Wall")]
		Wall = 0x01,
		[XmlEnum("Snake")]
		Snake = 0x02,
		[XmlEnum("Fruit")]
		Fruit = 0x03,
	}
}
