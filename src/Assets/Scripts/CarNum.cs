// The player's cars, as UserInfo._CurCarNum counts them and the car lists of the garage, lobbies and game hold them.
public enum CarNum
{
    /// <summary>
    /// Values run from zero in declaration order, so new cars go at the end.
    /// </summary>
    BASIC_CAR,
    TOY_CAR,
}
