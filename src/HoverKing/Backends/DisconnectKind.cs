namespace GalroVan.HoverKing.Backends
{
    /// <summary>
    /// Why the Columbus connection was closed. Completed is a normal end; the others are errors.
    /// </summary>
    public enum DisconnectKind
    {
        Completed,
        Abort,
        ConnectError,
        GameError
    }
}
