namespace ExitGames.Client.GUI
{
    /// <summary>
    /// The shapes GizmoTypeDrawer.Draw can draw.
    /// </summary>
    public enum GizmoType
    {
        WireSphere,
        Sphere,
        WireCube,
        Cube
    }
}
