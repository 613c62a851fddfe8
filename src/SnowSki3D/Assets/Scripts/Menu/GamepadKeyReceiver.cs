/*
 * Tracks which gamepad keys are held, as static booleans that other scripts can read. Key events
 * arrive in keyDown and keyUp as decimal integer strings. Each string is parsed and compared in
 * turn against the code fields, and the first match sets or clears that key's flags. Up, B, Y, A
 * and Select also update an m_*_pressed twin to the same value. Because the flags are static,
 * every instance of this component writes the same shared state.
 */
using UnityEngine;

public class GamepadKeyReceiver : MonoBehaviour {
    /// <summary>
    /// Shared by all instances. Each flag is true between a keyDown and a keyUp for its code. Flags
    /// whose code keyDown does not test are never set by this class.
    /// </summary>
    public static bool KEYCODE_DOWN_FLAG = false;
    public static bool KEYCODE_LEFT_FLAG = false;
    public static bool KEYCODE_RIGHT_FLAG = false;
    public static bool KEYCODE_UP_FLAG = false;
    public static bool KEYCODE_UP_LEFT_FLAG = false;
    public static bool KEYCODE_UP_RIGHT_FLAG = false;
    public static bool KEYCODE_DOWN_LEFT_FLAG = false;
    public static bool KEYCODE_DOWN_RIGHT_FLAG = false;
    public static bool KEYCODE_BUTTON_Y_FLAG = false;
    public static bool KEYCODE_BUTTON_B_FLAG = false;
    public static bool KEYCODE_BUTTON_X_FLAG = false;
    public static bool KEYCODE_BUTTON_A_FLAG = false;
    public static bool KEYCODE_BUTTON_L1_FLAG = false;
    public static bool KEYCODE_BUTTON_R1_FLAG = false;
    public static bool KEYCODE_BUTTON_L2_FLAG = false;
    public static bool KEYCODE_BUTTON_R2_FLAG = false;
    public static bool KEYCODE_BUTTON_START_FLAG = false;
    public static bool KEYCODE_BUTTON_SELECT_FLAG = false;
    /// <summary>
    /// Set and cleared together with the matching *_FLAG, so after each event handled here both
    /// hold the same value.
    /// </summary>
    public static bool m_button_B_pressed;
    public static bool m_button_up_pressed;
    public static bool m_button_Y_pressed;
    public static bool m_button_A_pressed;
    public static bool m_button_select_pressed;
    /// <summary>
    /// Codes that incoming key strings are compared against; for example, the string "97" matches
    /// KEYCODE_BUTTON_B.
    /// </summary>
    public int KEYCODE_UP = 19;
    public int KEYCODE_DOWN = 20;
    public int KEYCODE_LEFT = 21;
    public int KEYCODE_RIGHT = 22;
    public int KEYCODE_UP_LEFT = 125;
    public int KEYCODE_UP_RIGHT = 126;
    public int KEYCODE_DOWN_LEFT = 127;
    public int KEYCODE_DOWN_RIGHT = 128;
    public int KEYCODE_BUTTON_Y = 96;
    public int KEYCODE_BUTTON_B = 97;
    public int KEYCODE_BUTTON_X = 98;
    public int KEYCODE_BUTTON_A = 99;
    public int KEYCODE_BUTTON_L1 = 102;
    public int KEYCODE_BUTTON_R1 = 103;
    public int KEYCODE_BUTTON_L2 = 104;
    public int KEYCODE_BUTTON_R2 = 105;
    public int KEYCODE_BUTTON_START = 108;
    public int KEYCODE_BUTTON_SELECT = 109;

    // Use this for initialization
    void Start () {
        // Reassigns every code to its declared default, so values set in the Inspector are
        // replaced once Start runs.
        KEYCODE_UP = 19;
        KEYCODE_DOWN = 20;
        KEYCODE_LEFT = 21;
        KEYCODE_RIGHT = 22;
        KEYCODE_UP_LEFT = 125;
        KEYCODE_UP_RIGHT = 126;
        KEYCODE_DOWN_LEFT = 127;
        KEYCODE_DOWN_RIGHT = 128;
        KEYCODE_BUTTON_Y = 96;
        KEYCODE_BUTTON_B = 97;
        KEYCODE_BUTTON_X = 98;
        KEYCODE_BUTTON_A = 99;
        KEYCODE_BUTTON_L1 = 102;
        KEYCODE_BUTTON_R1 = 103;
        KEYCODE_BUTTON_L2 = 104;
        KEYCODE_BUTTON_R2 = 105;
        KEYCODE_BUTTON_START = 108;
        KEYCODE_BUTTON_SELECT = 109;
    }

    // Update is called once per frame
    void Update ()
    {
    }

    void keyDown(string str)
    {
        // int.Parse throws on a null, empty, non-numeric or out-of-range string, so no flag
        // changes in that case.
        int keyCode = int.Parse(str);
        // The else-if order means that if two code fields held the same value, only the earlier
        // key would be flagged. Codes matching none of these eight leave every flag unchanged.
        if (keyCode == KEYCODE_UP)
        {
            KEYCODE_UP_FLAG = true;
            m_button_up_pressed = true;
        }
        else if (keyCode == KEYCODE_DOWN)
        {
            KEYCODE_DOWN_FLAG = true;
        }
        else if (keyCode == KEYCODE_LEFT)
        {
            KEYCODE_LEFT_FLAG = true;
        }
        else if (keyCode == KEYCODE_RIGHT)
        {
            KEYCODE_RIGHT_FLAG = true;
        }
        else if (keyCode == KEYCODE_BUTTON_B)
        {
            KEYCODE_BUTTON_B_FLAG = true;
            m_button_B_pressed = true;
        }
        else if (keyCode == KEYCODE_BUTTON_Y)
        {
            KEYCODE_BUTTON_Y_FLAG = true;
            m_button_Y_pressed = true;
        }
        else if (keyCode == KEYCODE_BUTTON_A)
        {
            KEYCODE_BUTTON_A_FLAG = true;
            m_button_A_pressed = true;
        }
        else if (keyCode == KEYCODE_BUTTON_SELECT)
        {
            KEYCODE_BUTTON_SELECT_FLAG = true;
            m_button_select_pressed = true;
        }
    }

    /// <summary>
    /// Mirrors keyDown for the same eight codes, clearing instead of setting. A keyUp with no
    /// earlier keyDown still just writes false.
    /// </summary>
    void keyUp(string str)
    {
        int keyCode = int.Parse(str);
        if (keyCode == KEYCODE_UP)
        {
            KEYCODE_UP_FLAG = false;
            m_button_up_pressed = false;
        }
        else if (keyCode == KEYCODE_DOWN)
        {
            KEYCODE_DOWN_FLAG = false;
        }
        else if (keyCode == KEYCODE_LEFT)
        {
            KEYCODE_LEFT_FLAG = false;
        }
        else if (keyCode == KEYCODE_RIGHT)
        {
            KEYCODE_RIGHT_FLAG = false;
        }
        else if (keyCode == KEYCODE_BUTTON_B)
        {
            KEYCODE_BUTTON_B_FLAG = false;
            m_button_B_pressed = false;
        }
        else if (keyCode == KEYCODE_BUTTON_Y)
        {
            KEYCODE_BUTTON_Y_FLAG = false;
            m_button_Y_pressed = false;
        }
        else if (keyCode == KEYCODE_BUTTON_A)
        {
            KEYCODE_BUTTON_A_FLAG = false;
            m_button_A_pressed = false;
        }
        else if (keyCode == KEYCODE_BUTTON_SELECT)
        {
            KEYCODE_BUTTON_SELECT_FLAG = false;
            m_button_select_pressed = false;
        }
    }
}
