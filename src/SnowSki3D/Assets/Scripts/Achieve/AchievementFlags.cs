/*
 * Gives each achievement its own power-of-two bit, from Wolf = 1 to Kite = 2048, so a set of
 * achievements fits in one int. Named combinations are built by OR-ing those bits, and testing one
 * with a bitwise AND checks that all of its parts are present.
 */
using UnityEngine;

public enum AchievementFlags
{
    None = 0,
    Wolf = 1 << 0,
    Freeze = 1 << 1,
    Rocket = 1 << 2,
    Bat = 1 << 3,
    Penguin = 1 << 4,
    Yeti = 1 << 5,
    Eagle = 1 << 6,
    Cabin = 1 << 7,
    Rock = 1 << 8,
    IcePond = 1 << 9,
    Launchpad = 1 << 10,
    Kite = 1 << 11,
    /// <summary>
    /// Combined members share bits with their parts: Wolf_Freeze is 1 | 2 = 3, and Wolf_Freeze_Bat
    /// adds 8 for 11.
    /// </summary>
    Wolf_Freeze = Wolf | Freeze,
    Wolf_Freeze_Bat = Wolf_Freeze | Bat,
    Yeti_Wolf = Wolf | Yeti,
    Yeti_Freeze = Yeti | Freeze,
    Wolf_Yeti_Penguin_Freeze = Wolf | Yeti | Penguin | Freeze,
    Penguin_Yeti_Eagle = Eagle | Yeti | Penguin,
    Eagle_Cabin = Eagle | Cabin,
    Eagle_Rocket_Launchpad = Eagle | Rocket | Launchpad,
    Wolf_IcePond = Wolf | IcePond,
    Penguin_IcePond = Penguin | IcePond,
    IcePond_Freeze = IcePond | Freeze,
    Rocket_Launchpad = Rocket | Launchpad
}
