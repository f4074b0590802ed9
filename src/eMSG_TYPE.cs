/*
 * Message type codes. none is zero, which is the default value of an unset field.
 */
using UnityEngine;

public enum eMSG_TYPE
{
    none = 0,
    MOVE_STOP_RESULT = 1,
    ANIMATE_STOP_RESULT = 2,
    EFFECT_STOP_RESULT = 3,
    SOUND_STOP_RESULT = 4,
};
