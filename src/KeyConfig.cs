/*
 * Holds the active input mapping. setKeys stores each slot's two-key combo with its trick, plus
 * the swipe-to-trick gestures, collects the distinct keys and fills the shared static standard
 * keys from a hashtable. Lookups then match a two-key sequence against the slots by index, or a
 * swipe against the gesture dictionary, and return YRTrickName.NONE when nothing matches. setKeys
 * must run before any lookup, since the instance fields start null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KeyConfig {
    /// <summary>
    /// These are static, so each setKeys call overwrites them for every KeyConfig instance; the
    /// PAD_ fields are not assigned in this class.
    /// </summary>
    public static KeyCode KEY_BRAKE;
    public static KeyCode PAD_BRAKE;
    public static KeyCode KEY_QUIT;
    public static KeyCode PAD_QUIT;
    public static KeyCode KEY_GOPRO;
    public static KeyCode PAD_GOPRO;
    public static KeyCode KEY_LEFT;
    public static KeyCode PAD_LEFT;
    public static KeyCode KEY_RIGHT;
    public static KeyCode PAD_RIGHT;
    public static KeyCode KEY_UP;
    public static KeyCode PAD_UP;
    public static KeyCode KEY_DOWN;
    public static KeyCode PAD_DOWN;
    public static KeyCode PAD_ACCEL;
    public static KeyCode KEY_TUBE;
    public static KeyCode PAD_TUBE;
    public static KeyCode KEY_FLOATER;

    /// <summary>
    /// Parallel to __slotsToTrick: the two keys in __keySlots[i][0] and [1] map to the trick at
    /// __slotsToTrick[i].
    /// </summary>
    protected KeyCode[][] __keySlots;
    protected KeyCode[][] __padSlots;
    protected Dictionary<YRSwipeDirection, YRTrickName> __gestureSlots;
    protected YRTrickName[] __slotsToTrick;

    protected List<KeyCode> __keyCodes;

    public KeyConfig() {
    }

    public void setKeys(YRTrickName[] _slotToTrick, KeyCode[][] _slotToKey, Hashtable _stdKeys, Dictionary<YRSwipeDirection, YRTrickName> _gestureSlots) {
        __slotsToTrick = _slotToTrick;
        __keySlots = _slotToKey;
        __gestureSlots = _gestureSlots;

        // Rebuilt on each call from the first two keys of each slot only; Contains keeps each key
        // once, so slots {A,B} and {B,C} give A, B, C.
        __keyCodes = new List<KeyCode>();
        foreach (KeyCode[] lKeyArray in __keySlots) {
            if (!__keyCodes.Contains(lKeyArray[0])) {
                __keyCodes.Add(lKeyArray[0]);
            }
            if (!__keyCodes.Contains(lKeyArray[1])) {
                __keyCodes.Add(lKeyArray[1]);
            }
        }

        // Each value is unboxed as int before the enum cast, so each of these keys must be present
        // and hold a boxed int.
        KEY_BRAKE = (KeyCode)(int)_stdKeys["key_brake"];
        KEY_QUIT = (KeyCode)(int)_stdKeys["key_quit"];
        KEY_GOPRO = (KeyCode)(int)_stdKeys["key_gopro"];
        KEY_LEFT = (KeyCode)(int)_stdKeys["key_left"];
        KEY_RIGHT = (KeyCode)(int)_stdKeys["key_right"];
        KEY_UP = (KeyCode)(int)_stdKeys["key_up"];
        KEY_DOWN = (KeyCode)(int)_stdKeys["key_down"];
        KEY_TUBE = (KeyCode)((int)_stdKeys["key_tube"]);

        // The floater key is optional; when it is missing, KEY_FLOATER takes YRGameEngine.KEY_NULL
        // instead.
        if (_stdKeys["key_floater"] != null) {
            KEY_FLOATER = (KeyCode)(int)_stdKeys["key_floater"];
        }
        else {
            KEY_FLOATER = YRGameEngine.KEY_NULL;
        }

    }

    /// <summary>
    /// Returns the live list rather than a copy, so a caller that modifies it changes this config.
    /// </summary>
    public List<KeyCode> getKeyCodes() {
        return __keyCodes;
    }

    /// <summary>
    /// Order matters: {A,B} does not match a slot stored as {B,A}. The first matching slot wins,
    /// and only the first two entries of _sequence are compared.
    /// </summary>
    public YRTrickName findTrickFromSequence(KeyCode[] _sequence) {
        for (int i = 0; i < __keySlots.Length; ++i) {
            KeyCode[] lKeyArray = __keySlots[i];
            if (lKeyArray[0] == _sequence[0] && lKeyArray[1] == _sequence[1]) {
                return __slotsToTrick[i];
            }
        }
        return YRTrickName.NONE;
    }

    public YRTrickName FindTrickFromGesture(YRSwipeDirection swipeDirection)
    {
        if(__gestureSlots.ContainsKey(swipeDirection))
            return __gestureSlots[swipeDirection];

        return YRTrickName.NONE;
    }

    public Dictionary<YRSwipeDirection, YRTrickName> GetGestureSlots()
    {
        return __gestureSlots;
    }
    
    
}
