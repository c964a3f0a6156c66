using System.Drawing;

namespace PPGLIB_Managed
{
    /// <summary>
    /// An entry of UIImageSelector: its picture, its name and the value it stands for (Data).
    /// </summary>
    public class ImageSelectorItem
    {
        public object Data { get; private set; }

        internal Image Image { get; private set; }
        internal string Text { get; private set; }

        internal ImageSelectorItem(Image image, string text, object data)
        {
            Image = image;
            Text = text;
            Data = data;
        }
    }
}
