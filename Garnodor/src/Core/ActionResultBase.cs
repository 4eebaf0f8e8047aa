namespace Garnodor.Core
{
    /// <summary>
    /// Picks the ActionResult of a view id; subclasses decide how views are stored and created.
    /// </summary>
    public abstract class ActionResultBase<R, V>
    {
        public abstract ActionResult<R, V> GetActionResult(string viewId);

        public abstract void ClearAll();
    }
}
