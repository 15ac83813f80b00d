using System.Reflection;
using System.Windows;

namespace Selnevel.IJ.Common.View.MessageBox
{
    /// <summary>
    /// A message box whose text and caption are resources of <typeparamref name="TResources"/>,
    /// given by name so that they are read in the language current when the box is shown.
    /// </summary>
    /// <typeparam name="TResources">The strongly typed resource class holding the texts.</typeparam>
    public class MessageBoxInfo<TResources> : IMessageBoxInfo
    {
        private readonly string messageResourceName;

        private readonly string captionResourceName;

        /// <summary>
        /// Creates the definition.
        /// </summary>
        /// <param name="messageResourceName">Resource name of the text.</param>
        /// <param name="captionResourceName">Resource name of the caption.</param>
        /// <param name="button">Buttons of the message box.</param>
        /// <param name="image">Icon of the message box.</param>
        public MessageBoxInfo(string messageResourceName, string captionResourceName, MessageBoxButton button, MessageBoxImage image)
        {
            this.messageResourceName = messageResourceName;
            this.captionResourceName = captionResourceName;
            this.Button = button;
            this.Image = image;
        }

        /// <summary>
        /// Text of the message box, as last read.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Caption of the message box, as last read.
        /// </summary>
        public string Caption { get; private set; }

        /// <summary>
        /// Buttons of the message box.
        /// </summary>
        public MessageBoxButton Button { get; }

        /// <summary>
        /// Icon of the message box.
        /// </summary>
        public MessageBoxImage Image { get; }

        /// <summary>
        /// Reads the text and caption from the resource class in its current culture.
        /// </summary>
        /// <returns>This definition.</returns>
        public IMessageBoxInfo Update()
        {
            this.Message = ReadResource(this.messageResourceName);
            this.Caption = ReadResource(this.captionResourceName);
            return this;
        }

        // The designer class exposes each resource as a static property of its name.
        private static string ReadResource(string resourceName)
        {
            if (string.IsNullOrEmpty(resourceName))
            {
                return string.Empty;
            }

            var property = typeof(TResources).GetProperty(resourceName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return property?.GetValue(null) as string ?? resourceName;
        }
    }
}
