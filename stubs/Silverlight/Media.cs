// Stand-in for the Silverlight runtime: brushes, images, fonts and storyboards, with no drawing.
using System.Collections.Generic;
using System.IO;
using System.Windows.Markup;

namespace System.Windows.Media
{
    /// <summary>
    /// Keeps brushes, fonts, images and storyboards as data with no drawing; only the PNG size read
    /// and Storyboard.Begin do any work.
    /// </summary>
    public enum Stretch { None, Fill, Uniform, UniformToFill }

    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };
    }

    public abstract class Brush : DependencyObject
    {
        /// <summary>A colour name or #AARRGGBB, as XAML writes it.</summary>
        public static Brush Parse(string text)
        {
            Drawing.Color c = text.StartsWith("#") ? Drawing.Color.FromArgb(Convert.ToInt32(text.Substring(1), 16)) : Drawing.Color.FromName(text);
            return new SolidColorBrush(Color.FromArgb(c.A, c.R, c.G, c.B));
        }
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class FontFamily
    {
        public FontFamily(string familyName) { Source = familyName; }
        public string Source { get; private set; }
    }

    public abstract class ImageSource : DependencyObject { }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public int PixelWidth { get; private set; }
        public int PixelHeight { get; private set; }

        /// <summary>Reads the size from the PNG header.</summary>
        public void SetSource(Stream streamSource)
        {
            var header = new byte[24];
            // Unlike Silverlight's BitmapImage, which decodes the whole image and also takes JPEG,
            // this reads only the first 24 bytes and takes the big-endian width and height from
            // the PNG IHDR chunk.
            streamSource.ReadExactly(header, 0, header.Length);
            PixelWidth = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
            PixelHeight = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
        }
    }
}

namespace System.Windows.Media.Animation
{
    public abstract class Timeline : DependencyObject
    {
        public event EventHandler Completed;
        internal void OnCompleted() => Completed?.Invoke(this, EventArgs.Empty);
    }

    public class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
    }

    /// <summary>Begin sets each animation's target property to its end value at once.</summary>
    [ContentProperty("Children")]
    public class Storyboard : Timeline
    {
        public List<Timeline> Children { get; } = new List<Timeline>();

        public static void SetTargetName(Timeline element, string name) => element.Attached["Storyboard.TargetName"] = name;
        public static string GetTargetName(Timeline element) => element.GetAttached<string>("Storyboard.TargetName", null);
        public static void SetTargetProperty(Timeline element, string path) => element.Attached["Storyboard.TargetProperty"] = path;
        public static string GetTargetProperty(Timeline element) => element.GetAttached<string>("Storyboard.TargetProperty", null);

        public void Begin()
        {
            foreach (Timeline child in Children)
            {
                if (child is DoubleAnimation animation && animation.To.HasValue && NameScope.TryGetValue(GetTargetName(child), out object target))
                    target.GetType().GetProperty(GetTargetProperty(child)).SetValue(target, animation.To.Value);
            }
            OnCompleted();
        }
    }
}

namespace System.Windows.Documents
{
    public class FontSource
    {
        public FontSource(Stream stream) { }
    }
}
