/*
 * Central source of the mobile UI's colors and images. The colors are fixed static values. Each
 * image property loads its resource on first access and keeps the reference in its own static
 * field, so later reads skip the resource lookup. Several properties share one resource: Bubble
 * and BlueBubble both load BlueBubble32bit, and PressedSingleBubble, FocussedSingleBubble,
 * PressedBubble and FocussedBubble all load MidBlueBubble32bit, yet each keeps its own cached
 * reference.
 */
using System.Drawing;

namespace AlneNex.DutchTab.Mobile
{
    static class Skin
    {
        #region Static Fields

        /// <summary>
        /// Background and text colors are read only through the properties below; nothing in the
        /// class changes them.
        /// </summary>
        static Color mg_backColor = Color.FromArgb(0x11, 0x22, 0x33);
        static Color mg_foreColor = Color.White;


        #endregion

        #region Properties Methods

        /// <summary>
        /// Exposed as get-only, so callers cannot replace the shared colors.
        /// </summary>
        public static Color BackColor
        {
            get { return mg_backColor; }
        }

        public static Color ForeColor
        {
            get { return mg_foreColor; }
        }

        #region Images

        /// <summary>
        /// Null until BlueBubble is first read; the getter then fills it once.
        /// </summary>
        static Image mg_blueBubble;
        public static Image BlueBubble
        {
            get { 
                if(mg_blueBubble == null) {
                    mg_blueBubble = Properties.Resources.BlueBubble32bit;
                }
                return mg_blueBubble; 
            }
        }

        /// <summary>
        /// The normal, pressed and focused button images each come from a distinct resource, unlike
        /// the bubble sets below.
        /// </summary>
        static Image mg_button;
        public static Image Button
        {
            get {
                if (mg_button == null) {
                    mg_button = Properties.Resources.BlueButton32bit;
                }
                return mg_button; 
            }
        }

        static Image mg_pressedButton;
        public static Image PressedButton
        {
            get {
                if (mg_pressedButton == null) {
                    mg_pressedButton = Properties.Resources.BlueButtonPushed32bit;
                }
                return mg_pressedButton; 
            }
        }

        static Image mg_focussedButton;
        public static Image FocussedButton
        {
            get {
                if (mg_focussedButton == null) {
                    mg_focussedButton = Properties.Resources.BlueButtonFocused32bit;
                }
                return mg_focussedButton; 
            }
        }

        /// <summary>
        /// SingleBubble is the only property that uses the MidGreen resource; its pressed and
        /// focused forms both use MidBlueBubble32bit.
        /// </summary>
        static Image mg_singleBubble;
        public static Image SingleBubble
        {
            get {
                if (mg_singleBubble == null) {
                    mg_singleBubble = Properties.Resources.MidGreenBubble32bit;
                }
                return mg_singleBubble; 
            }
        }

        static Image mg_pressedSingleBubble;
        public static Image PressedSingleBubble
        {
            get {
                if (mg_pressedSingleBubble == null) {
                    mg_pressedSingleBubble = Properties.Resources.MidBlueBubble32bit;
                }
                return mg_pressedSingleBubble; 
            }
        }

        static Image mg_focussedSingleBubble;
        public static Image FocussedSingleBubble
        {
            get {
                if (mg_focussedSingleBubble == null) {
                    mg_focussedSingleBubble = Properties.Resources.MidBlueBubble32bit;
                }
                return mg_focussedSingleBubble; 
            }
        }

        /// <summary>
        /// Bubble loads the same resource as BlueBubble but keeps its own cache field, so that
        /// resource getter runs once for each of the two properties.
        /// </summary>
        static Image mg_bubble;
        public static Image Bubble
        {
            get {
                if (mg_bubble == null) {
                    mg_bubble = Properties.Resources.BlueBubble32bit;
                }
                return mg_bubble; 
            }
        }

        static Image mg_pressedBubble;
        public static Image PressedBubble
        {
            get {
                if (mg_pressedBubble == null) {
                    mg_pressedBubble = Properties.Resources.MidBlueBubble32bit;
                }
                return mg_pressedBubble; 
            }
        }

        static Image mg_focussedBubble;
        public static Image FocussedBubble
        {
            get {
                if (mg_focussedBubble == null) {
                    mg_focussedBubble = Properties.Resources.MidBlueBubble32bit;
                }
                return mg_focussedBubble; 
            }
        }

        /// <summary>
        /// Lazily loaded image for the product's own artwork, taken from the DutchTabImage
        /// resource.
        /// </summary>
        static Image mg_dutchTabImage;
        public static Image DutchTab
        {
            get { 
                if(mg_dutchTabImage == null) {
                    mg_dutchTabImage = Properties.Resources.DutchTabImage;
                }
                return mg_dutchTabImage; 
            }
        }

        #endregion


        #endregion
    }
}
