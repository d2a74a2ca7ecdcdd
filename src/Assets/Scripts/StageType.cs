// Values are the stage table's stagetype column.
public enum StageType
{
    /// <summary>
    /// The table stores these numbers, so inserting a member shifts every later value.
    /// </summary>
    NONE = 0,
    S_,
    S_T,
    S_O,
    S_O_T
}
