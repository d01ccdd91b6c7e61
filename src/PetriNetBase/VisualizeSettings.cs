using System.Drawing;

namespace PetriNetBase
{
    /// <summary>
    /// Drawing options shared by every net, copied from the user settings by FormMain.
    /// </summary>
    public static class VisualizeSettings
    {
        static VisualizeSettings()
        {
            ShowNames = true;
            EdgeArrowSize = 5;
        }

        public static bool ShowNames { get; set; }

        /// <summary>
        /// Draws an arrowhead at the end of every section of an edge, not only at its target.
        /// </summary>
        public static bool DrawEdgeSectionsArrowCap { get; set; }

        /// <summary>
        /// Draws selected elements with a heavier line.
        /// </summary>
        public static bool MoreVisibleSelection { get; set; }

        public static float EdgeArrowSize { get; set; }

        public static readonly Color SelectionColor = Color.Blue;
        public static readonly Color HighlightColor = Color.OrangeRed;
        public static readonly Color EnabledTransitionColor = Color.LimeGreen;
        public static readonly Font Font = new Font(FontFamily.GenericSansSerif, 8f);
    }
}
