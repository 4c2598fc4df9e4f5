/*
 * Holds an image as an id plus text data that starts empty rather than null. ImageSize is a plain
 * width and height pair; its parameterless constructor leaves both at zero.
 */
namespace LSRetail.Omni.Domain.DataModel.Base.Retail
{
    // Image data (base64), not the Android widget.
    public class ImageView
    {
        public ImageView()
        {
            Image = string.Empty;
        }

        public string Id { get; set; }
        public string Image { get; set; }
    }

    public class ImageSize
    {
        public ImageSize()
        {
        }

        public ImageSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; set; }
        public int Height { get; set; }
    }
}
