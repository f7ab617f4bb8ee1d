using System.Drawing;

namespace Gallery
{
    /// <summary>
    /// Pairs an image with its title; neither setter checks its value, so both may be null.
    /// </summary>
    class TitledImage
    {
        private System.Drawing.Image image;
        private string title;
        /// <summary>
        /// The same Image reference is stored and returned; this class never disposes it.
        /// </summary>
        public System.Drawing.Image BBImg
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
            }
        }
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }
    }
}
