/// <summary>
/// Bitmask of attachment groups with one bit per group. SmallMedium and SmallMediumLarge OR several
/// bits together, so one mask can match more than one group.
/// </summary>
public enum AttachmentGroupMask
{
    None = 0,

    HeadGear = 1,

    Small = 1 << 8,

    Hand = 1 << 12,

    Medium = 1 << 16,

    Large = 1 << 20,

    Panda2 = 1 << 22,

    Flying = 1 << 24,

    Vehicle = 1 << 28,

    SmallMedium = Small | Medium,

    SmallMediumLarge = SmallMedium | Large
}
