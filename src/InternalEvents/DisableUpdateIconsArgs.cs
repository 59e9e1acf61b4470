namespace Ident.Run.InternalEvents
{
    /// <summary>
    /// Event arg for disabling update buttons
    /// </summary>
    public class DisableUpdateIconsArgs
    {
    }
}
