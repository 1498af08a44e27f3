namespace PhoneControl
{
  /// <summary>
  /// Holds only flags and a name; all fields start null or false, so a new Phonebook describes no
  /// capabilities until filled in.
  /// </summary>
  public class Phonebook
  {
    /// <summary>
    /// The name of the phonebook.
    /// May be "SM", "ME", "DC", "RC", "MC", or one of the names defined by 
    /// Samsung for B600, B100 and D100, i.e. FD (Fixdial), LD (Last dialled),
    /// ON (Own number), BN (Blacklist auto-reject number)
    /// </summary>
    public string Name = null;
    /// <summary>
    /// True, if the Phonebook is not entered by the user 
    /// </summary>
    public bool IsStatic = false;
    /// <summary>
    /// True, if the Phonebook is sorted
    /// </summary>
    public bool IsSorted = false;
    /// <summary>
    /// True, if it is possible to add time information
    /// </summary>
    public bool ShowTime = false;
    /// <summary>
    /// True, if it is possible to add date information
    /// </summary>
    public bool ShowDate = false;
  }
}
