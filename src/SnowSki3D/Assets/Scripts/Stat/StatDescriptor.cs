public enum StatDescriptorMode
{
    /// <summary>
    /// Instance is 0, so an unset field defaults to it.
    /// </summary>
    Instance = 0,

    Session = 1
}
