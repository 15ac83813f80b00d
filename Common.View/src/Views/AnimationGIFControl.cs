using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// An image that plays an animated GIF file in a loop.
    /// </summary>
    public class AnimationGIFControl : Image
    {
        // A GIF frame without a delay of its own is shown this long [ms].
        private const int DefaultFrameDelay = 100;

        // Decoded once per file, so that a popup opened again starts at once.
        private static readonly ConcurrentDictionary<string, ObjectAnimationUsingKeyFrames> Animations =
            new ConcurrentDictionary<string, ObjectAnimationUsingKeyFrames>(StringComparer.OrdinalIgnoreCase);

        private string animationPath;

        /// <summary>
        /// Full path of the GIF file shown; setting it starts the animation.
        /// </summary>
        public string AnimationPath
        {
            get
            {
                return this.animationPath;
            }

            set
            {
                this.animationPath = value;
                this.BeginAnimation(SourceProperty, null);
                var animation = string.IsNullOrEmpty(value) ? null : Animations.GetOrAdd(value, CreateAnimation);
                if (animation == null)
                {
                    Animations.TryRemove(value ?? string.Empty, out _);
                    this.Source = null;
                    return;
                }

                this.Source = (BitmapSource)animation.KeyFrames[0].Value;
                this.BeginAnimation(SourceProperty, animation);
            }
        }

        /// <summary>
        /// Decodes every GIF file of a folder beforehand.
        /// </summary>
        /// <param name="folder">The folder of the GIF files.</param>
        public static void LoadGifFile(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }

            foreach (var path in Directory.GetFiles(folder, "*.gif"))
            {
                Animations.GetOrAdd(path, CreateAnimation);
            }
        }

        // Null when the file is missing or not a GIF; the control then shows nothing.
        private static ObjectAnimationUsingKeyFrames CreateAnimation(string path)
        {
            try
            {
                var decoder = new GifBitmapDecoder(new Uri(path, UriKind.Absolute), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                var animation = new ObjectAnimationUsingKeyFrames { RepeatBehavior = RepeatBehavior.Forever };
                var time = TimeSpan.Zero;
                foreach (var frame in decoder.Frames)
                {
                    frame.Freeze();
                    animation.KeyFrames.Add(new DiscreteObjectKeyFrame(frame, KeyTime.FromTimeSpan(time)));
                    time += TimeSpan.FromMilliseconds(GetFrameDelay(frame));
                }

                animation.Duration = time;
                animation.Freeze();
                return animation.KeyFrames.Count == 0 ? null : animation;
            }
            catch (Exception ex) when (ex is IOException || ex is NotSupportedException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                return null;
            }
        }

        // The delay is kept in hundredths of a second in the frame's graphic control extension.
        private static int GetFrameDelay(BitmapFrame frame)
        {
            try
            {
                var metadata = frame.Metadata as BitmapMetadata;
                object delay = metadata?.GetQuery("/grctlext/Delay");
                return delay is ushort hundredths && hundredths > 0 ? hundredths * 10 : DefaultFrameDelay;
            }
            catch (Exception ex) when (ex is NotSupportedException || ex is InvalidOperationException || ex is KeyNotFoundException)
            {
                return DefaultFrameDelay;
            }
        }
    }
}
