/*
 * AttachmentGroup values run 0, 8, 12, 16, 20, 22, 24 and 28, matching the shift counts of
 * AttachmentGroupMask, so 1 << (int)group gives each group's mask bit.
 */
using UnityEngine;

public enum AttachmentGroup
{
    HeadGear = 0,

    Small = AttachmentGroup.HeadGear + 8,

    Hand = AttachmentGroup.Small + (1 << 2),

    Medium = AttachmentGroup.Hand + (1 << 2),

    Large = AttachmentGroup.Medium + (1 << 2),

    Panda2 = AttachmentGroup.Large + (1 << 1),

    Flying = AttachmentGroup.Panda2 + 2,

    Vehicle = AttachmentGroup.Flying + 4
}
