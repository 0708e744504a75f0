/*
 * Pages a horizontal scroll view by touch. A Down records the scroll offset, and the Up snaps the
 * view to the left edge, the middle or the right edge, depending on how far the content moved in
 * between. When a snap reaches an edge, Posicion changes by one and PosicionChange fires. Two
 * chained one-shot timers then jump the view to the opposite edge and smooth-scroll it back to the
 * middle. The ScrollChanged handler is attached only for snaps toward an edge and detaches itself
 * on arrival, so ordinary scrolling never counts. ProximaPregunta starts the same cycle from code.
 */
using System;
using Android.Views;
using Android.Text;
using Android.Graphics;
using System.Threading;

namespace NovaSmartPhone.Android.Controls
{
    public class DesplazadorScroll
    {
        /// <summary>
        /// Moves by one for each edge reached: minus one at DesplazMin, plus one at DesplazMax,
        /// with no bounds.
        /// </summary>
        public int Posicion = 0;
        /// <summary>
        /// int.MinValue means no gesture is in progress; otherwise it holds ScrollX at the Down
        /// that started the current gesture.
        /// </summary>
        private int InicialX = int.MinValue;
        private ObservableScrollView horizontalScrollViewPrincipal;
        private NovaActivity mNovaActivity;
        /// <summary>
        /// Minimum net movement, in either direction, for a release to count as a page change;
        /// smaller moves snap back to DesplazMed.
        /// </summary>
        public int DesplazCambioPanorama;
        public int DesplazMin;
        public int DesplazMed;
        public int DesplazMax;

        public event EventHandler PosicionChange;
        private Timer TimerScroll;
        private Timer TimerScroll2;
        /// <summary>
        /// The edge to jump to after a page change, opposite the one just reached; written in the
        /// ScrollChanged handler and read by the first timer's callback.
        /// </summary>
        private int TimerScroll_Desplaz;

        public DesplazadorScroll(NovaActivity mNovaActivity, ObservableScrollView horizontalScrollViewPrincipal)
        {
            this.mNovaActivity = mNovaActivity;
            this.horizontalScrollViewPrincipal = horizontalScrollViewPrincipal;
            horizontalScrollViewPrincipal.Touch += new EventHandler<View.TouchEventArgs>(HorizontalScroll_Touch);
            DesplazCambioPanorama = this.mNovaActivity.PxToRl(50);

            DesplazMin = 0;
            DesplazMed = this.mNovaActivity.SpToRlH(this.mNovaActivity.ScreenWidth / 2);
            DesplazMax = this.mNovaActivity.SpToRlH(this.mNovaActivity.ScreenWidth);
            DesplazMed = this.mNovaActivity.PxToRlH(320);
            DesplazMax = this.mNovaActivity.PxToRlH(640);

            // Created without a due time, so neither fires until Change arms it; each arming uses
            // Timeout.Infinite as the period, so it fires once.
            TimerScroll = new Timer(TimerScroll_Callback);
            TimerScroll2 = new Timer(TimerScroll2_Callback);
        }

        /// <summary>
        /// Child views that consume touches feed the same gesture tracking; their events are never
        /// marked handled.
        /// </summary>
        public void TouchView(View mView)
        {
            mView.Touch += new EventHandler<View.TouchEventArgs>(HorizontalScroll_Touch);
        }

        public void ProximaPregunta()
        {
            // Removed before adding, here and on release, so a call or swipe before the edge is
            // reached leaves one handler.
            this.horizontalScrollViewPrincipal.ScrollChanged -= new ObservableScrollView.ScrollChangedEventHandler(horizontalScrollViewPrincipal_ScrollChanged);
            this.horizontalScrollViewPrincipal.ScrollChanged += new ObservableScrollView.ScrollChangedEventHandler(horizontalScrollViewPrincipal_ScrollChanged);
            // Jumps a quarter of DesplazMax past the middle so the following smooth scroll is
            // short; with Med 320 and Max 640 this is 480.
            this.horizontalScrollViewPrincipal.ScrollTo(DesplazMed + DesplazMax / 4, 0);
            Timer mTimer = new Timer(TimerProximaPregunta_Callback);
            // The callback disposes this timer on its first tick.
            mTimer.Change(TimeSpan.FromMilliseconds(400), TimeSpan.FromMilliseconds(400));
        }
        
        private void TimerProximaPregunta_Callback(Object state)
        {
            mNovaActivity.RunOnUiThread(new Action(delegate
            {
                // Arriving at DesplazMax raises ScrollChanged, which performs the page change.
                this.horizontalScrollViewPrincipal.SmoothScrollTo(DesplazMax, 0);
            }));
            ((Timer)state).Dispose();
        }
        
        private void HorizontalScroll_Touch(object sender, EventArgs e)
        {
            View.TouchEventArgs scrollView = (View.TouchEventArgs)e;
            // Left unhandled by default so the scroll view still scrolls with the finger.
            scrollView.Handled = false;
            // Only the first Down records a start, so Downs that also arrive through TouchView
            // hooks don't move it.
            if (InicialX == int.MinValue && scrollView.Event.Action == MotionEventActions.Down)
            {
                InicialX = horizontalScrollViewPrincipal.ScrollX;
            }
            if (InicialX != int.MinValue && scrollView.Event.Action == MotionEventActions.Up)
            {
                int DesplazamientoFinal = DesplazMed;
                // With a threshold of 50, a move of +60 snaps to DesplazMax, -60 snaps to
                // DesplazMin, and +30 returns to DesplazMed with no handler attached.
                if (horizontalScrollViewPrincipal.ScrollX - InicialX > DesplazCambioPanorama)
                {
                    DesplazamientoFinal = DesplazMax;
                    horizontalScrollViewPrincipal.ScrollChanged -= new ObservableScrollView.ScrollChangedEventHandler(horizontalScrollViewPrincipal_ScrollChanged);
                    horizontalScrollViewPrincipal.ScrollChanged += new ObservableScrollView.ScrollChangedEventHandler(horizontalScrollViewPrincipal_ScrollChanged);
                }
                else if (horizontalScrollViewPrincipal.ScrollX - InicialX < -DesplazCambioPanorama)
                {
                    DesplazamientoFinal = DesplazMin;
                    horizontalScrollViewPrincipal.ScrollChanged -= new ObservableScrollView.ScrollChangedEventHandler(horizontalScrollViewPrincipal_ScrollChanged);
                    horizontalScrollViewPrincipal.ScrollChanged += new ObservableScrollView.ScrollChangedEventHandler(horizontalScrollViewPrincipal_ScrollChanged);
                }
                horizontalScrollViewPrincipal.SmoothScrollTo(DesplazamientoFinal, 0);
                // Only the scroll view's own Up is consumed, so its fling doesn't override the
                // SmoothScrollTo; children's events pass through.
                if (sender.GetType() == typeof(ObservableScrollView))
                {
                    scrollView.Handled = true;
                }
                InicialX = int.MinValue;
            }
        }

        private void horizontalScrollViewPrincipal_ScrollChanged(object sender, int x, int y, int oldx, int oldy)
        {
            // Detaches first so the later ScrollTo to the opposite edge, which raises
            // ScrollChanged again, isn't counted as a second page change.
            if (x == DesplazMin)
            {
                horizontalScrollViewPrincipal.ScrollChanged -= new ObservableScrollView.ScrollChangedEventHandler(horizontalScrollViewPrincipal_ScrollChanged);
                Posicion--;
                if (PosicionChange != null)
                {
                    PosicionChange(horizontalScrollViewPrincipal, new EventArgs());
                }
                TimerScroll_Desplaz = DesplazMax;
                TimerScroll.Change(150, Timeout.Infinite);
            }
            if (x == DesplazMax)
            {
                horizontalScrollViewPrincipal.ScrollChanged -= new ObservableScrollView.ScrollChangedEventHandler(horizontalScrollViewPrincipal_ScrollChanged);
                Posicion++;
                if (PosicionChange != null)
                {
                    PosicionChange(horizontalScrollViewPrincipal, new EventArgs());
                }
                TimerScroll_Desplaz = DesplazMin;
                TimerScroll.Change(150, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Runs on a timer thread, so the scroll is posted to the UI thread; then it arms the
        /// second timer 150 ms later to settle on the middle.
        /// </summary>
        private void TimerScroll_Callback(Object state)
        {
            mNovaActivity.RunOnUiThread(new Action(delegate 
            {
                this.horizontalScrollViewPrincipal.ScrollTo(TimerScroll_Desplaz, 0);
            }));
            TimerScroll2.Change(150, Timeout.Infinite);
        }
        private void TimerScroll2_Callback(Object state)
        {
            mNovaActivity.RunOnUiThread(new Action(delegate 
            {
                horizontalScrollViewPrincipal.SmoothScrollTo(DesplazMed, 0);
            }));
        }

    }
}
