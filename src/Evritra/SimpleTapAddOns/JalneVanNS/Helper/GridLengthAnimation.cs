using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Evritra.SimpleTapAddOns.JalneVanNS.Helper
{
    /// <summary>
    /// Animates a GridLength, such as a column's width, from one length to another.
    /// </summary>
    public class GridLengthAnimation : AnimationTimeline
    {
        #region Dependency properties
        /// <summary>
        /// Length at the start of the animation.
        /// </summary>
        public static readonly DependencyProperty FromProperty = DependencyProperty.Register("From", typeof(GridLength), typeof(GridLengthAnimation));

        /// <summary>
        /// Length at the end of the animation.
        /// </summary>
        public static readonly DependencyProperty ToProperty = DependencyProperty.Register("To", typeof(GridLength), typeof(GridLengthAnimation));
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the length at the start of the animation.
        /// </summary>
        public GridLength From
        {
            get { return (GridLength)GetValue(FromProperty); }
            set { SetValue(FromProperty, value); }
        }

        /// <summary>
        /// Gets or sets the length at the end of the animation.
        /// </summary>
        public GridLength To
        {
            get { return (GridLength)GetValue(ToProperty); }
            set { SetValue(ToProperty, value); }
        }

        /// <summary>
        /// Gets the type that this animation animates.
        /// </summary>
        public override Type TargetPropertyType
        {
            get { return typeof(GridLength); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the length at the clock's progress, in the unit of From.
        /// </summary>
        /// <param name="defaultOriginValue">Value of the property before the animation</param>
        /// <param name="defaultDestinationValue">Value of the property without the animation</param>
        /// <param name="animationClock">Clock of the animation</param>
        /// <returns>The length between From and To</returns>
        public override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
        {
            double progress = animationClock.CurrentProgress.GetValueOrDefault();
            return new GridLength(From.Value + (To.Value - From.Value) * progress, From.GridUnitType);
        }

        /// <summary>
        /// Creates a new instance of this animation.
        /// </summary>
        /// <returns>A new GridLengthAnimation</returns>
        protected override Freezable CreateInstanceCore()
        {
            return new GridLengthAnimation();
        }
        #endregion
    }
}
