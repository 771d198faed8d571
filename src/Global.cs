/// <summary>
/// Defines the attribute names of an obstacle's XML element as constants, so that code reading the
/// element shares one spelling.
/// </summary>
public static class Global
{
	/// <summary>
	/// An obstacle's XML attribute names.
	/// </summary>
	public static class Obstacle
	{
		public const string LEVEL = "level";
		public const string XPOS = "xPos";
		public const string YPOS = "yPos";
		public const string NAME = "name";
		public const string TYPE = "type";
		public const string PATTERNID = "patternId";
		public const string SORT = "sort";
		public const string SIDETYPE = "sideType";
		public const string EXTRA_INT = "extraInt";
		public const string EXTRA_FLOAT = "extraFloat";
	}
}
