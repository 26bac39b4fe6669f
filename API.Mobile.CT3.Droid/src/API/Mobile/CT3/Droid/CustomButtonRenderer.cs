/*
 * Renders a Xamarin.Forms Button on Android with colours that follow its enabled state: gray with
 * white text when enabled, and light gray with black text when disabled. A border of width 2 in a
 * fixed colour is set in both states. Colours are applied when a native control is attached and
 * again whenever IsEnabled changes.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace API.Mobile.CT3.Droid
{
    [Android.App.Activity(Name = "CT3MobileApp.CustomButtonRenderer")]
    public class CustomButtonRenderer : ButtonRenderer
    {
        public CustomButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> args)
        {
            base.OnElementChanged(args);

            // Colours are applied only once the native control exists, which skips the call when
            // the element is being detached.
            if (Control != null)
            {
                SetColors();
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Only IsEnabled triggers a repaint, so changes to other properties leave the colours
            // as they are.
            if (e.PropertyName == "IsEnabled")
            {
                SetColors();
            }
        }

        private void SetColors()
        {
            if (Element != null)
            {
                if (Element.IsEnabled)
                {
                    Element.BackgroundColor = Color.Gray;
                    Element.TextColor = Color.White;
                }
                else
                {
                    Element.BackgroundColor = Color.LightGray;
                    Element.TextColor = Color.Black;
                }
                // The border is reset on every call, so it stays the same in both states.
                Element.BorderWidth = 2;
                Element.BorderColor = Color.FromHex("FFD21034");
            }
        }
    }
}
