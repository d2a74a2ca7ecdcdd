// Sent as the object type byte of a VS block; 0..2 are the obstacle types, so cars start at 11.
public enum MULTIOBJECTTYPE
{
    NONE = 10,
    SLOW_NONE,
    SLOW_AVOIDER,
    SLOW_STALKER,
    SLIP_NONE,
    SLIP_AVOIDER,
    SLIP_STALKER,
    DESTROY_NONE,
    DESTROY_AVOIDER,
    DESTROY_STALKER
}
