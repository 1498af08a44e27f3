namespace PhoneControl
{
  /// <summary>
  /// Represents information about a profile
  /// </summary>
  public class Profile
  {
    /// <summary>
    /// Profile name
    /// </summary>
    public string Name = null;
    /// <summary>
    /// True if this profile is active
    /// </summary>
    public bool IsActive = false;
  }
}
