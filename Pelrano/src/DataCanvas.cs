/*
 * Plain mutable data holder with public fields, no behaviour or defaults.
 */
namespace Pelrano
{
    public class DataCanvas
    {
        public string nameCanvas;
        public int layerCustom;
        public bool loadAsync;
        public object dataCustom;
    }
}
