// Stands in for Android.Graphics and Android.Graphics.Drawables: colours, geometry and blank bitmaps/drawables (nothing is drawn).
using System;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public static implicit operator int(Color color)
        {
            return color.argb;
        }

        public override string ToString()
        {
            return "#" + ((uint)argb).ToString("X8");
        }
    }

    public class Rect : Java.Lang.Object
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public int Width()
        {
            return Right - Left;
        }

        public int Height()
        {
            return Bottom - Top;
        }
    }

    public class RectF : Java.Lang.Object
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;

        public void Set(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public enum Format
    {
        Translucent = -3
    }

    public class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }

        /// <summary>
        /// Recycling does nothing here, whereas Android frees the bitmap's pixel memory and later
        /// drawing of that bitmap fails.
        /// </summary>
        public void Recycle()
        {
        }
    }

    public class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            if (data == null || length <= 0)
            {
                return null;
            }
            // Only a PNG header is read for the size (big-endian width and height in the IHDR
            // fields); any other non-empty data gives a 1×1 bitmap, where Android returns null for
            // data it cannot decode.
            int width = 1, height = 1;
            if (length > 24 && data[offset + 1] == 'P' && data[offset + 2] == 'N' && data[offset + 3] == 'G')
            {
                width = (data[offset + 16] << 24) | (data[offset + 17] << 16) | (data[offset + 18] << 8) | data[offset + 19];
                height = (data[offset + 20] << 24) | (data[offset + 21] << 16) | (data[offset + 22] << 8) | data[offset + 23];
            }
            return new Bitmap(Math.Max(1, width), Math.Max(1, height));
        }
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object
        {
            public static readonly Mode SrcAtop = new Mode();

            private Mode()
            {
            }
        }
    }

    public class PorterDuffColorFilter : ColorFilter
    {
        /// <summary>
        /// The blend mode is ignored and only the colour is kept, unlike Android, where the mode
        /// decides how the colour is combined with what is drawn.
        /// </summary>
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
            Color = color;
        }

        internal Color Color { get; }
    }

    public class Shader : Java.Lang.Object
    {
        public sealed class TileMode : Java.Lang.Object
        {
            public static readonly TileMode Clamp = new TileMode();

            private TileMode()
            {
            }
        }
    }

    public class BitmapShader : Shader
    {
        public BitmapShader(Bitmap bitmap, TileMode tileX, TileMode tileY)
        {
        }
    }

    public class Paint : Java.Lang.Object
    {
        private Shader shader;

        public bool AntiAlias { get; set; }

        public Shader SetShader(Shader shader)
        {
            this.shader = shader;
            return shader;
        }
    }

    public class Canvas : Java.Lang.Object
    {
        public void DrawOval(RectF oval, Paint paint)
        {
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        private ICallback callback;

        public interface ICallback
        {
        }

        public virtual int IntrinsicWidth => -1;

        public virtual int IntrinsicHeight => -1;

        public abstract int Opacity { get; }

        public int Alpha
        {
            set { SetAlpha(value); }
        }

        internal int ResourceId { get; set; }

        public abstract void Draw(Canvas canvas);

        public abstract void SetAlpha(int alpha);

        public abstract void SetColorFilter(ColorFilter colorFilter);

        public void SetCallback(ICallback cb)
        {
            callback = cb;
        }

        /// <summary>
        /// Nothing is notified in this stub, whereas Android calls the stored callback so its view
        /// redraws the drawable.
        /// </summary>
        public void InvalidateSelf()
        {
        }

        protected virtual void OnBoundsChange(Rect bounds)
        {
        }
    }

    internal class BlankDrawable : Drawable
    {
        internal int Tint;

        public override int Opacity => -3;

        public override void Draw(Canvas canvas)
        {
        }

        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
        }
    }

    public class BitmapDrawable : Drawable
    {
        internal BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }

        public override int Opacity => -3;

        public override void Draw(Canvas canvas)
        {
        }

        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
        }
    }
}
