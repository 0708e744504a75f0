/*
 * A HorizontalScrollView that publishes every scroll offset change through ScrollChanged, after
 * the base class has handled it, and flings at a quarter of the requested speed.
 */
using Android.Widget;
using Android.Content;
using Android.Util;

namespace NovaSmartPhone.Android.Controls
{
    public class ObservableScrollView : HorizontalScrollView
    {
        public delegate void ScrollChangedEventHandler(object sender, int x, int y, int oldx, int oldy);

        public event ScrollChangedEventHandler ScrollChanged;

        public ObservableScrollView(Context context) : base(context) { }
        public ObservableScrollView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public ObservableScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public override void Fling(int velocityY)
        {
            // For a horizontal view this is the horizontal velocity despite the parameter name;
            // 2000 becomes 500, shortening flings.
            base.Fling(velocityY / 4);
        }

        protected override void OnScrollChanged(int x, int y, int oldx, int oldy)
        {
            base.OnScrollChanged(x, y, oldx, oldy);
            if (ScrollChanged != null)
            {
                ScrollChanged(this, x, y, oldx, oldy);
            }
        }
    }
}
