namespace Pelrano
{
    /// <summary>
    /// ManagerCanvas's layers, lowest first; a layer past Modal is known by its number only.
    /// </summary>
    public enum CanvasLayer
    {
        System = 0,
        Modal,
    }
}
