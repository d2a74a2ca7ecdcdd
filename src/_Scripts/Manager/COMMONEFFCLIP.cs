// Indexes of SoundManager._CommonEffClip, in the order SoundManager loads them for Android.
public enum COMMONEFFCLIP
{
    EFF_BUTTON,
    EFF_BOMB,
    EFF_GETOIL,
    EFF_GETITEM,
    EFF_SLIDE_LONG,
    EFF_SLIDE_SHORT,
    EFF_STARTCAR,
    EFF_CLEAR_FIRWORK,
    EFF_OBS_BARI,
    EFF_ENEMY_EXPLO,
    EFF_OIL_LEAK,
    EFF_GETKEY,
    EFF_MULTIFINDDONE,
    EFF_HEY,
    EFF_OBS_ECT,
    EFF_WARNNING_TIME,
    EFF_TIMEITEM,
}
