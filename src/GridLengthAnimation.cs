/*
 * Animates a GridLength between FromLength and ToLength, so a storyboard can resize a grid row or
 * column. Both ends are dependency properties registered in the static constructor.
 * GetCurrentValue interpolates linearly on the clock's progress and always returns a Star-unit
 * length, whatever units the ends were given.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

internal class GridLengthAnimation : AnimationTimeline
{
    public static readonly DependencyProperty FromLengthProperty;
    public static readonly DependencyProperty ToLengthProperty;

    public override Type TargetPropertyType
    {
        get
        {
            return (Type)(typeof(GridLength));
        }
    }

    /// <summary>
    /// Freezable copies are created through this factory, so it must return this subclass.
    /// </summary>
    protected override System.Windows.Freezable CreateInstanceCore()
    {
        return (System.Windows.Freezable)new GridLengthAnimation();
    }

    static GridLengthAnimation()
    {
        GridLengthAnimation.FromLengthProperty = (DependencyProperty)System.Windows.DependencyProperty.Register("FromLength", typeof(GridLength), typeof(GridLengthAnimation));
        GridLengthAnimation.ToLengthProperty = (DependencyProperty)System.Windows.DependencyProperty.Register("ToLength", typeof(GridLength), typeof(GridLengthAnimation));
    }
    public GridLength FromLength
    {
        get
        {
            return (GridLength)this.GetValue(GridLengthAnimation.FromLengthProperty);
        }
        set
        {
            this.SetValue(GridLengthAnimation.FromLengthProperty, (object)value);
        }
    }
    public GridLength ToLength
    {
        get
        {
            return (GridLength)this.GetValue(GridLengthAnimation.ToLengthProperty);
        }
        set
        {
            this.SetValue(GridLengthAnimation.ToLengthProperty, (object)value);
        }
    }
    /// <summary>
    /// Only the numeric Value of each end is read, so their unit types are dropped. Both branches
    /// run from FromLength at progress 0 to ToLength at progress 1. For example, from 3 to 1 at
    /// progress 0.25 gives (1 - 0.25) * 2 + 1 = 2.5 star.
    /// </summary>
    public override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
    {
        double from = ((GridLength)this.GetValue(GridLengthAnimation.FromLengthProperty)).Value;
        GridLength gridLength = (GridLength)this.GetValue(GridLengthAnimation.ToLengthProperty);

        double to = gridLength.Value;
        if (from <= to)
        {
            double? currentProgress = animationClock.CurrentProgress;

            // In the growing case, 1 to 3 at progress 0.5 gives 0.5 * 2 + 1 = 2 star.
            var result = new GridLength(currentProgress.Value * (to - from) + from, GridUnitType.Star);
            return (object)result;
        }
        else
        {
            double one = 1.0;
            double? currentProgress = animationClock.CurrentProgress;

            var result = new GridLength((one - currentProgress.Value) * (from - to) + to, GridUnitType.Star);


            return (object)result;
        }
    }
}
