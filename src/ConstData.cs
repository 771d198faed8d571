/// <summary>
/// Defines the game's shared enumerations for obstacles, directions, behaviours, missions, sound
/// effects, character abilities, jumps and items. Enums marked with XmlEnum let XmlSerializer read
/// and write these members as the given text tokens. Enums without those attributes serialize under
/// their member names.
/// </summary>
public enum ObstacleType
{
  /// <summary>
  /// Numbering starts at 1, so the default value 0 names no member; later members count up from
  /// there, e.g. Coin is 16.
  /// </summary>
  [System.Xml.Serialization.XmlEnum("Empty")]         Empty = 1,
  [System.Xml.Serialization.XmlEnum("Spike")]         Spike,
  [System.Xml.Serialization.XmlEnum("Moving")]        Moving,
  [System.Xml.Serialization.XmlEnum("Drop")]          Drop,
  [System.Xml.Serialization.XmlEnum("Sticky")]        Sticky,
  [System.Xml.Serialization.XmlEnum("Wall")]          Wall,
  [System.Xml.Serialization.XmlEnum("Shot")]          Shot,
  [System.Xml.Serialization.XmlEnum("Spin")]          Spin,
  [System.Xml.Serialization.XmlEnum("Rack")]          Rack,
  [System.Xml.Serialization.XmlEnum("Spring")]        Spring,
  [System.Xml.Serialization.XmlEnum("Warp")]          Warp,
  [System.Xml.Serialization.XmlEnum("Belt")]          Belt,
  [System.Xml.Serialization.XmlEnum("Smog")]          Smog,
  /// <summary>
  /// The XML token "D_Jump" differs from the member name, so data files must use the token.
  /// </summary>
  [System.Xml.Serialization.XmlEnum("D_Jump")]        DoubleJump,
  [System.Xml.Serialization.XmlEnum("Box")]           Box,
  /// <summary>
  /// The token is upper-case "COIN", and XmlSerializer matches enum text exactly, so "Coin" in XML
  /// would not map here.
  /// </summary>
  [System.Xml.Serialization.XmlEnum("COIN")]          Coin,
}

public enum ObjectDirection
{
  /// <summary>
  /// Left is 1, Right 2, Center 3, each written in XML as a single letter.
  /// </summary>
  [System.Xml.Serialization.XmlEnum("L")]             Left = 1,
  [System.Xml.Serialization.XmlEnum("R")]             Right,
  [System.Xml.Serialization.XmlEnum("C")]             Center,
}

public enum BehaviourType
{
  /// <summary>
  /// Idle is 0, so a default-initialised BehaviourType means Idle.
  /// </summary>
  Idle = 0,
  Action,
}

public enum MissionType
{
  None = 0,
  Jump,
  Score,
  Box,
  Day,
  Stage,
  Combo,
  Special1,
  Special2,
  Special3,
}

public enum EffectType
{
  Sound_Buff_Magnetic = 1,
  Sound_Buff_Recuperate,
  Sound_Buff_Dscore,
  Sound_Buff_Invincible,
  Sound_Char_Death,
  Sound_Char_Drag,
  Sound_Char_Sticky,
  Sound_Char_Jump,
  Sound_Char_Wall,
  Sound_Item_Box,
  Sound_Item_Defence,
  Sound_Char_Combo,
  Sound_Item_Bottlecap,
}

public enum CharacterAbilType
{
  /// <summary>
  /// Tokens contain + and -, which identifiers cannot, so the suffixes P and M stand in for them;
  /// None comes last with value 12 rather than 0.
  /// </summary>
  [System.Xml.Serialization.XmlEnum("Score_I+")]      Score_IP = 1,
  [System.Xml.Serialization.XmlEnum("Score_H+")]      Score_HP,
  [System.Xml.Serialization.XmlEnum("Score_C+")]      Score_CP,
  [System.Xml.Serialization.XmlEnum("Help_T+")]       Help_TP,
  [System.Xml.Serialization.XmlEnum("Help_L+")]       Help_LP,
  [System.Xml.Serialization.XmlEnum("Char_T+")]       Char_TP,
  [System.Xml.Serialization.XmlEnum("Char_G-")]       Char_GM,
  [System.Xml.Serialization.XmlEnum("Char_G+")]       Char_GP,
  [System.Xml.Serialization.XmlEnum("Char_GJ+")]      Char_GJP,
  [System.Xml.Serialization.XmlEnum("Char_D-")]       Char_DM,
  [System.Xml.Serialization.XmlEnum("Char_S-")]       Char_SM,
  [System.Xml.Serialization.XmlEnum("None")]          None,
}

public enum JumpType
{
  /// <summary>
  /// None is 0, so an unset JumpType reads as no jump.
  /// </summary>
  None = 0,
  Jump,
  DoubleJump,
}

public enum ItemType
{
  None = 0,
  Score,
  Invincible,
  Magnetic,
  Recuperate,
  Umbrella,
  Wax,
  Tube,
  Trinity,
  Coin,
  Key,
}
