/*
 * Wraps one XmlNode and reads its attributes as strings, ints, or comma-separated int and float
 * arrays. Numbers are parsed with the invariant culture, so a file reads the same in any locale.
 */
using System;
using System.Globalization;
using System.Xml;

namespace XML
{
	/// <summary>
	/// Reads one XML element's attributes.
	/// </summary>
	public class Parser
	{
		private XmlNode node;

		public Parser( XmlNode node )
		{
			this.node = node;
		}

		/// <summary>
		/// null when the attribute is absent.
		/// </summary>
		public string GetAttribute( string name )
		{
			XmlAttribute attr = node.Attributes[name];
			return attr == null ? null : attr.Value;
		}

		public int GetAttributeToInt32( string name, int defaultValue = 0 )
		{
			string value = GetAttribute( name );
			// Only an absent attribute gives defaultValue; a value that is present but not a
			// number makes int.Parse throw.
			return value == null ? defaultValue : int.Parse( value, CultureInfo.InvariantCulture );
		}

		/// <summary>
		/// Comma-separated; empty when absent.
		/// </summary>
		public int[] GetAttributeToIntArray( string name )
		{
			return Array.ConvertAll( Split( name ), s => int.Parse( s, CultureInfo.InvariantCulture ) );
		}

		public float[] GetAttributeToFloatArray( string name )
		{
			return Array.ConvertAll( Split( name ), s => float.Parse( s, CultureInfo.InvariantCulture ) );
		}

		private string[] Split( string name )
		{
			string value = GetAttribute( name );
			// "3,5,8" splits into three entries; an empty or absent attribute gives an empty array
			// rather than a single empty entry, which would fail to parse.
			return string.IsNullOrEmpty( value ) ? new string[0] : value.Split( ',' );
		}
	}
}
