/*
 * Holds a fixed palette of Xamarin.Forms colors as static properties that views read instead of
 * building their own Color values. Every value is assigned once in the static constructor, which
 * the runtime runs before the first read of any property, so callers never see an unset default.
 * Most properties are getter-only and can be assigned only there. BirdWeigherCurrCond and
 * GraphMarkerColor also have public setters, so code elsewhere may replace them at runtime, and
 * every later reader sees the new value.
 */
using Xamarin.Forms;

namespace Valroza.CT3.UI.Application
{
    static class DefinedColors
    {
        static DefinedColors()
        {
            // Color.FromRgb takes integer channels from 0 to 255 and yields an opaque color. Here
            // 210, 16, 52 becomes red 210/255 ≈ 0.82, green ≈ 0.06 and blue ≈ 0.20, with alpha 1.
            PriroZoRed = Color.FromRgb(210, 16, 52);

            ToolbarBackground = Color.FromRgb(170, 170, 170);
            ToolbarBorder = Color.FromRgb(0, 0, 0);
            StatusbarBackground = Color.FromRgb(170, 170, 170);
            StatusbarBorder = Color.FromRgb(0, 0, 0);

            ControlBorder = Color.FromRgb(47, 79, 79);
            PanelBorder = Color.FromRgb(100, 100, 100);
            PanelArea = Color.FromRgb(255, 255, 255);

            ButtonBorder1 = Color.FromRgb(220, 220, 220);
            ButtonBorder2 = Color.FromRgb(100, 100, 100);
            ButtonBorder1Disabled = Color.FromRgb(222, 222, 222);
            ButtonBorder2Disabled = Color.FromRgb(80, 80, 80);
            ButtonArea = Color.FromRgb(204, 204, 204);
            ButtonAreaDisabled = Color.FromRgb(170, 170, 170);
            ButtonAreaPressed = Color.FromRgb(153, 153, 153);
            ButtonAreaPressedDisabled = Color.FromRgb(0, 0, 0);

            TextForeground = Color.FromRgb(0, 0, 0);
            TextBackground = Color.FromRgb(255, 255, 255);
            TextForegroundDisabled = Color.FromRgb(128, 128, 128);
            TextBackgroundDisabled = Color.FromRgb(255, 255, 255);

            // FromRgba with alpha 0 makes this fully see-through, so the white channels have no
            // visible effect while alpha stays 0.
            Transparant = Color.FromRgba(255, 255, 255, 0);

            EditBackground = Color.FromRgb(255, 255, 255);
            EditBackgroundSelected = Color.FromRgb(230, 230, 230);
            EditForeground = Color.FromRgb(0, 0, 128);
            EditForegroundSelected = Color.FromRgb(0, 0, 128);

            RadioBackground = Color.FromRgb(200, 200, 200); 

            AVGTemperature = Color.FromRgb(70, 70, 70);
            ButtonBlue = Color.FromRgb(0, 0, 255);
            Warning = Color.FromRgb(255, 0, 0);
            ButtonAreaActive = Color.FromRgb(0, 255, 255);

            ToolbarForeground = Color.FromRgb(255, 255, 255);
            CheckboxBorder = Color.FromRgb(255,255,255); 
 
   
            BirdWeigherCurrCond = Color.FromRgb(0, 128, 0);
            GraphMarkerColor = Color.FromRgb(0, 0, 128);
            GraphArea = Color.FromRgb(0, 128, 255);
        }


        /// <summary>
        /// A get-only auto-property compiles to a read-only backing field, which is why these can
        /// be set in the static constructor but nowhere else.
        /// </summary>
        public static Color PriroZoRed { get; }

        public static Color ToolbarForeground { get; }
       
        public static Color ToolbarBackground { get; }
        public static Color ToolbarBorder { get; }
        public static Color StatusbarBackground { get;  }
        public static Color StatusbarBorder { get; }

        public static Color ControlBorder { get; }

        public static Color PanelBorder { get; }
        public static Color PanelArea { get; }

        public static Color ButtonBorder1 { get; }
        public static Color ButtonBorder2 { get; }

        public static Color ButtonBorder1Disabled { get; }
        public static Color ButtonBorder2Disabled { get; }

        public static Color ButtonArea { get; }
        public static Color ButtonAreaDisabled { get; }
        public static Color ButtonAreaPressed { get; }
        public static Color ButtonAreaPressedDisabled { get; }

        public static Color TextForeground { get; }
        public static Color TextBackground { get; }
        public static Color TextForegroundDisabled { get; }
        public static Color TextBackgroundDisabled { get; }

        public static Color Transparant { get; }

        public static Color EditBackground { get; }
        public static Color EditBackgroundSelected { get; }
        public static Color EditForeground { get; }
        public static Color EditForegroundSelected { get; }

        public static Color RadioBackground { get; }

        public static Color AVGTemperature { get; }
        public static Color ButtonBlue { get; }
        public static Color Warning { get;  }
        public static Color ButtonAreaActive { get; }

        /// <summary>
        /// This property and the one below it are settable, so a value assigned elsewhere replaces
        /// the constructor's value for the rest of the process.
        /// </summary>
        public static Color BirdWeigherCurrCond { get; set; }
        public static Color GraphMarkerColor { get; set; }
        public static Color GraphArea { get; }

        public static Color CheckboxBorder { get; }

    }
}
